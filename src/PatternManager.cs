/*
 * Chains road sections end to end as the player drives. Each setNextPattern call picks the next
 * section id and moves that section to the previous section's head. It then activates the section
 * and toggles the snow effect. In the InGame scene it also cycles an obstacle set onto the new
 * section. setPreviousPatternOff later deactivates the sections left behind. SharedInstance finds
 * the single scene instance lazily.
 */
using UnityEngine;

public class PatternManager : MonoBehaviour
{
    public PatternScript[] Patterns;
    public Transform[] ObstaclePatterns;
    public GameObject snowEffect;
    public bool isEndLessMode = true;
    public int currentPatternId = 1;
    public int previousPatternId = 0;
    public int currentObstacleId = 1;

    public int LapCount = 0;
    public int totalLaps = 0;
    public int previousObstacleId = 0;
    [SerializeField]
    public Vector3 rayDirection = new Vector3(0,0,0);
    
    private static PatternManager _instance = null;

    public static PatternManager SharedInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(PatternManager)) as PatternManager;
            }
            return _instance;
        }
    }
    // Use this for initialization
    void Start()
    {
        // Overrides the inspector value of 1, so the first setNextPattern call moves to section 1.
        isEndLessMode = true;
        currentPatternId = 0;
        previousPatternId=0;        
    }

    public void setNextPattern()
    {                        
        previousPatternId = currentPatternId;
        // The first lap walks the sections in order, and from the second lap on they are picked at
        // random.
        if (LapCount >= 1)
        {    
            // Integer Random.Range yields 0, 1 or 2.
            currentPatternId = Random.Range(0, 3);
            if (currentPatternId == previousPatternId)
            {               
                // A repeat of the previous section moves the id up by one. From 2 this gives 3,
                // which the wrap below turns into 0 when Patterns holds three sections, also
                // counting a lap.
                currentPatternId++;
            }
            if(previousPatternId==1)
            {
                snowEffect.gameObject.SetActive(true);
            }
            else
            {
                snowEffect.gameObject.SetActive(false);
            }            
        }
        else
        {            
            // Starting from 0, the calls give 1, then 2 with snow on, then 3. With three sections,
            // 3 wraps to 0 and LapCount becomes 1, which switches the next call to random picks.
            currentPatternId++;

            if (currentPatternId == 2)
            {
                snowEffect.gameObject.SetActive(true);
            }
            else
            {
                snowEffect.gameObject.SetActive(false);
            }   
        }
        if (currentPatternId >= Patterns.Length)
        {            
            currentPatternId = 0;
            LapCount++;
        }        
        // Placing the new section at the previous section's head makes the road continuous.
        Patterns[currentPatternId].transform.position = Patterns[previousPatternId].head.position;
        Patterns[currentPatternId].gameObject.SetActive(true);


        // Obstacles are handled only in the scene named InGame, so other scenes get bare road.
        if (Application.loadedLevelName == "InGame")
        {
            previousObstacleId = currentObstacleId;
            currentObstacleId++;
            // Obstacle sets cycle in order and wrap to 0, independent of the section order.
            if (currentObstacleId >= ObstaclePatterns.Length)
            {   
                currentObstacleId = 0;
             }

            // The obstacle set takes the new section's position and is then parented to that
            // section by InstantiateZombies.
            ObstaclePatterns[currentObstacleId].transform.position = Patterns[currentPatternId].transform.position;

            InstantiateZombies();

        }
    }

    public void setPreviousPatternOff()
    {
        // Turns off the section two steps back, leaving the current and previous sections active.
        // In random mode that is not always previousPatternId - 1, so any section that is neither
        // current nor previous is turned off.
        for (int i = 0; i < Patterns.Length; i++)
        {
            if (i != currentPatternId && i != previousPatternId)
                Patterns[i].gameObject.SetActive(false);
        }                
    }

    public void setFogMode()
    {
        RenderSettings.fog = true;
        RenderSettings.fogMode = FogMode.ExponentialSquared;
        RenderSettings.fogDensity = 0.01f;
        // Unity applies start and end distances only in Linear mode, so with ExponentialSquared
        // the density of 0.01 sets the fog.
        RenderSettings.fogStartDistance = 5;
        RenderSettings.fogEndDistance = 200;
    }      
    public void InstantiateZombies()
    {
         // Only ids 0 to 2 map to a named section object. Any other id leaves the obstacle set's
         // parent unchanged.
         switch(currentPatternId)
        {           
            case 0:
                ObstaclePatterns[currentObstacleId].transform.parent = GameObject.Find("pattern01").transform;
                break;
            case 1:
                ObstaclePatterns[currentObstacleId].transform.parent = GameObject.Find("pattern02").transform;
                break;
            case 2:
                ObstaclePatterns[currentObstacleId].transform.parent = GameObject.Find("pattern03").transform;
                break;         
         
        } 
    }
}
