/*
 * On start, restyles this object's children from the second one on, alternating two materials and
 * optionally rotating and randomly widening them.
 */
using UnityEngine;

public class ApplyMaterial : MonoBehaviour
{
    public Material[] Mats;

    public bool Isrot;
    public Vector3 r;
    bool second;

    public bool applymesh;
    public bool scale;
    // Start is called before the first frame update
    void Start()
    {
        // Starting at 1 leaves child 0 untouched; Mats needs at least two entries, and child 1
        // gets Mats[1], child 2 Mats[0].
        for (int i = 1; i < transform.childCount; i++)
        {
            second = !second;
            int matIndex = second ? 1 : 0;
            transform.GetChild(i).GetComponent<MeshRenderer>().material = Mats[matIndex];

            // r doubles before each use, so a starting r of (0,5,0) gives 10, 20, 40 degrees.
            r = r + r;
            if (Isrot)
            {
                transform.GetChild(i).transform.localEulerAngles = r;
            }

            var xs = Random.Range(0.5f, 1.3f);
            var zs = Random.Range(0.5f, 1.3f);

            if (scale)
            {
                var getscale = transform.GetChild(i).transform.localScale;
                transform.GetChild(i).transform.localScale = new Vector3(getscale.x * xs, getscale.y, getscale.z * zs);
            }

        }
    }

    // Update is called once per frame
    void Update()
    {

    }


}
