/*
 * Rotates its object in one of four ways chosen by Type. These are a constant spin at Speed
 * degrees per second, the same spin switched on and off at random intervals, a sine swing of the
 * local Euler angles around the starting pose, and a Y-axis spin whose speed is re-rolled on a
 * timer. Start captures the starting pose and schedules the Invoke chains that the stop-start and
 * random modes need. Update applies the chosen motion each frame.
 */
using UnityEngine;

public enum RoataionType
{
    JustRotation,
    RotateAndStop,
    SineRoation,
    RandomSpeed

};

public class RotateScript : MonoBehaviour 
{
    public RoataionType Type;
    public Vector3 Speed;

    [Header("RotateAndStop")]
    [Range(0, 10)]
    public float maxStopTime;
    [Range(0, 10)]
    public float minStopTime;

    [Range(0, 10)]
    public float maxStartTime;
    [Range(0, 10)]
    public float minStartTime;

	[Header("SineRoation")]
	public Vector3 RotationFrequency;
	Vector3 FinalRotation;
	Vector3 StartRotation;

    [Header("RandomSpeed")]
	[Range(0,360)]
	public float maxSpeed;
	[Range(0,360)]
	public float minSpeed;
	public float repeatRate;

    bool Rot;

	// Use this for initialization
	void Start () 
	{
        // Saved once so the sine mode swings around the pose the object began in.
        StartRotation = this.transform.localEulerAngles;

        switch (Type)
		{
		    case RoataionType.RotateAndStop:
                 Rot = true;
                 // Starts the chain Stop, Play, Stop and so on. Each call schedules the next with
                 // a fresh random delay from its min-max pair, so the loop keeps running while the
                 // object lives.
                 Invoke("Stop",Random.Range(minStartTime,maxStartTime));
                 break;
            
            case RoataionType.RandomSpeed :
                 // The first new speed comes after one second; until then Speed keeps its
                 // inspector value.
                 InvokeRepeating("Rand",1.0f,repeatRate);
                 break;


          }
    }

    void Rand()
    {
        // Only Y gets a speed, drawn between minSpeed and maxSpeed; x and z are set to zero.
        Speed = new Vector3
            (0,
            Random.Range(minSpeed,maxSpeed),
            0);
    }
	// Update is called once per frame
	void Update () 
	{

        switch (Type)
        {
             case RoataionType.JustRotation :
                  transform.Rotate(Time.deltaTime * Speed.x, Time.deltaTime * Speed.y, Time.deltaTime * Speed.z);
                  break;

            case RoataionType.RotateAndStop:
                  if (Rot)
                        transform.Rotate(Time.deltaTime * Speed.x, Time.deltaTime * Speed.y, Time.deltaTime * Speed.z);
                  break;

            case RoataionType.SineRoation :
                  // Speed acts as an amplitude in degrees here. With Speed.x 20 and
                  // RotationFrequency.x 2, x swings 20 degrees either side of its start,
                  // completing one cycle every pi seconds.
                  FinalRotation.x = StartRotation.x + Mathf.Sin(Time.timeSinceLevelLoad * RotationFrequency.x) * Speed.x;
                  FinalRotation.y = StartRotation.y + Mathf.Sin(Time.timeSinceLevelLoad * RotationFrequency.y) * Speed.y;
                  FinalRotation.z = StartRotation.z + Mathf.Sin(Time.timeSinceLevelLoad * RotationFrequency.z) * Speed.z;
                  this.transform.localEulerAngles = FinalRotation;
                  break;

            case RoataionType.RandomSpeed :
                   transform.Rotate(Time.deltaTime * Speed.x, Time.deltaTime * Speed.y, Time.deltaTime * Speed.z);
                   break;
        }
	}

    void Stop()
    {
        // Each call flips Rot and schedules the opposite method.
        Rot = false;
        Invoke("Play",Random.Range(minStopTime,maxStopTime));
    }

    void Play()
    {
        Rot = true;
        Invoke("Stop",Random.Range(minStartTime,maxStartTime));
    }
}
