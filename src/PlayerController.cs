/*
 * Handles firing and the HUD for the player. While the mouse is held, the player is not moving and
 * the game has started, it drains timefirfire and spawns bullets every fireRate seconds while
 * bullets remain. Otherwise it refills timefirfire up to maxTime. Each frame it also toggles the
 * obstacle counter panel and BossLevel, then draws the time bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{

    public Transform ShootPosition;
    public float ShootDelay;
    public GameObject BulletPrefab;
    public GameObject ObstacleToDestroy;
    public Text CurrentObstacleToDestroytext;
    private Animator gunAnim;
    public Image TimeImage;

    public float fireRate;
    private float nextFire;
    public float force;

    public float maxTime ;
    public float timefirfire;

    public Transform Player;
    public MovePlayer movePlayer;
    public bool IsMoving;
    public GameObject BossLevel;
    public int lastBulletNum;

    void Start()
    {
        // With -1, decrementing never reaches 0, so the lastBulletNum != 0 check never blocks
        // shooting.
        lastBulletNum = -1;
        gunAnim = GetComponentInChildren<Animator>();
    }

    void Update()
    {
        if (Input.GetMouseButton(0) && !IsMoving && GameManager._gameManager.GameStarted)
        {
            // Once the budget is spent, holding the button does nothing and the refill branch is
            // skipped too, so it only recovers after release.
            if (timefirfire <= 0)
            {
                return;
            }

            timefirfire -= Time.deltaTime;
            if (Input.GetButton("Fire1") && Time.time > nextFire && lastBulletNum!=0)
            {
                gunAnim.Play("TankFire");
                nextFire = Time.time + fireRate;
                // The bullet spawns at ShootPosition and is sent along its forward axis at speed
                // force.
                GameObject shot = Instantiate(BulletPrefab, ShootPosition.position, ShootPosition.rotation);
                shot.GetComponent<Rigidbody>().velocity = force * ShootPosition.forward;
                lastBulletNum--;
            }
        }
        else 
        {
            if (timefirfire < maxTime)
            {
                timefirfire += Time.deltaTime;
            }
        }

        if (IsMoving)
        {
            CurrentObstacleToDestroytext.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            // BossLevel is shown only on the last step, when LevelScript.i equals StepsInLevel -
            // 1.
            if(FindObjectOfType<LevelScript>().i == FindObjectOfType<LevelScript>().StepsInLevel-1)
            {
                BossLevel.SetActive(true);
            }
            else
            {
                BossLevel.SetActive(false);
            }
            CurrentObstacleToDestroytext.transform.parent.gameObject.SetActive(true);
        }
        


        CurrentObstacleToDestroytext.text = GameManager._gameManager.CurrentObstaclestoDestroy.ToString();
        // The fill grows as the budget drains: with maxTime 4 and timefirfire 1, the fill is 0.75.
        TimeImage.fillAmount = 1 - (timefirfire / maxTime);
    }
}
