/*
 * Sets up a zombie in a Unity scene: Start finds the car and four named points on it, clears the
 * shared side-availability flags and takes the Animator from the first child. SharedInstance finds
 * one ZombieController in the scene and caches it, and every static field is shared by all
 * zombies.
 */
using UnityEngine;
using System.Collections.Generic;
public class ZombieController : MonoBehaviour
{

    GameObject[] targetPoint,targetPointRight;
    public int moveSpeed;
    public int rotationSpeed;
    public GameObject CarObj;
    public Transform myTransform;
    public Animator anim;
    public bool isActivateZombie = false;
    private bool isPlayerPassed = false;
    public bool isLeft;
    /// <summary>
    /// Static, so each zombie's Start resets all four flags to false, including flags set before
    /// that zombie started.
    /// </summary>
    public static bool isAvailable_LeftFront;
    public static bool isAvailable_LeftRear;
    public static bool isAvailable_RightFront;
    public static bool isAvailable_RightRear;
    public static int leftRearIndex;
    public static int leftFrontIndex;
    public static int rightFrontIndex;
    public static int rightRearIndex;

    public static int i;
    public static int cnt;

    bool onlyOnce;

    static Dictionary<string, int> at;

    private static ZombieController _instance = null;
    public static ZombieController SharedInstance
    {
        get
        {
            // Unity's null check is also true for a destroyed object, so the scene is searched
            // again; the result is null if no ZombieController exists.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(ZombieController)) as ZombieController;
            }
            return _instance;
        }
    }
    // Use this for initialization
    void Awake()
    {
        myTransform = transform;
    }

    void Start()
    {
        // This replaces any moveSpeed set in the Inspector.
        moveSpeed = 800;
        // Index order: 0 LeftFront, 1 LeftRear, 2 RightFront, 3 RightRear; Find returns null for
        // missing or inactive objects.
        targetPoint = new GameObject[4];
        targetPoint[0] = GameObject.Find("Car/LeftFront");
        targetPoint[1] = GameObject.Find("Car/LeftRear");
        targetPoint[2] = GameObject.Find("Car/RightFront");
        targetPoint[3] = GameObject.Find("Car/RightRear");
        isAvailable_LeftFront = false;
        isAvailable_LeftRear = false;
        isAvailable_RightFront = false;
        isAvailable_RightRear = false;

        // GetChild(0) throws if the zombie has no children.
        anim = transform.GetChild(0).GetComponent<Animator>();
        CarObj = GameObject.Find("Car");
    }

    public void decreaseHealth(Transform myTransform, float decreaseAmount)
    {
        myTransform = myTransform;
        decreaseAmount -= decreaseAmount;
    }


    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerStay(Collider other)
    {
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("OnTriggerEnter");
        switch (other.tag)
        {
            case "bullet":
                break;
            default:
                break;
        }
    }
}
