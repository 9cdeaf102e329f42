/*
 * Sets up a race scene on Awake. It loads the player's bike prefab from Resources by its selected
 * index and dresses the rider with the chosen helmet, jacket and pant textures. In multiplayer it
 * also spawns two computer-controlled bikes and runs a countdown. The static IsGameStart flag
 * gates the race start, and the static current_* selections are read as 1-based indices.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BikeUpgrade : MonoBehaviour
{
    public static BikeUpgrade Instance;
    int opponentBikeIndex = -1;
    public GameObject Bike;
    public static int current_bike = 1;
	public static int current_jacket = 1;
	public static int current_pant = 1;
	public static int current_helmet = 1;
    public static Vector3 SafePoint;
    public const int MAX_NO_OF_CHANCES = 3;
    [HideInInspector]
    public bool IsOpponentWin = false;
    public GameObject Pause;
    public static bool IsGamePaused;
    public Text StartText;
    public List<GameObject> AiBikes;
    public static bool IsGameStart = false;
    int count, AiCount, startVal;
    float AiPosiZ = 0.6f;
    public Texture[] helmets = new Texture[10];
    public Texture[] jackets = new Texture[10];
    public Texture[] pants = new Texture[10];

    void Start()
    {

    }

    void Awake()
    {
        // IsGameStart is static and keeps its value across scene loads, so it is reset here.
        // ShowBike must run before ShowChar, which reads Bike.
        Instance = this;
        IsGameStart = false;
        ShowBike();
        ShowChar();
    }

    public void StartGame()
    {
        loading.Instance.HandleActive(false);
        InvokeRepeating("ShowStart", 1.0f, 1.0f);
    }

    void ShowBike()
    {
        if (Menu_BikeMaster.IsMultiPlayer)
        {
            Pause.SetActive(false);
        }
        // The prefab name is built from the 1-based selection, e.g. current_bike 3 loads Bike_3.
        Bike = Instantiate(Resources.Load("Bike_" + current_bike)) as GameObject;
        if (Menu_BikeMaster.IsMultiPlayer)
        {
            CreateAiPlayer();
        }
        else
        {
            IsGameStart = true;
        }
    }

    void CreateAiPlayer()
    {
        // Integer Random.Range excludes its upper bound, so picks lie in 1..14. A pick equal to
        // the player's bike is retried, but the two AI picks may equal each other.
        while (AiCount < 2)
        {
            int random = UnityEngine.Random.Range(1, 15);
            if (random != current_bike)
            {
                AiCount++;
                GameObject _Bike = Instantiate(Resources.Load("Bike_" + random)) as GameObject;
                AiBikes.Add(_Bike);

                // Staggers the AI bikes: the first moves 2 units along x and +0.6 along z, then
                // AiPosiZ flips so the second moves 4 units along x and -0.6 along z.
                _Bike.transform.position += new Vector3(AiCount * 2.0f, 0, AiPosiZ);
                AiPosiZ = -0.6f;
                _Bike.GetComponent<RBike>().IsAi = true;
                _Bike.layer = 22;
                // Layer 22 is set only on the root, its direct children and their children; deeper
                // descendants keep their layer.
                foreach (Transform item in _Bike.transform)
                {
                    item.gameObject.layer = 22;
                    for (int i = 0; i < item.childCount; i++)
                    {
                        item.GetChild(i).gameObject.layer = 22;
                    }
                }
                RBike BR = _Bike.GetComponent<RBike>();
                // The modulo keeps the index inside each array, e.g. pick 12 with 10 helmets uses
                // helmets[2].
                BR.SetHelmetTexture(helmets[random % helmets.Length]);
                BR.SetCharJacketTexture(jackets[random % jackets.Length]);
                BR.SetCharPantTexture(pants[random % pants.Length]);
                RBike.obj = BR;                
            }
        }        
        StartCoroutine(StartCountDown());
    }


    /// <summary>
    /// Shows 1, 2, 3 and Go one second apart after a first one-second wait, then hides the text.
    /// Only then does it set IsGameStart, about five seconds after the AI bikes spawn.
    /// </summary>
    IEnumerator StartCountDown()
    {
        yield return new WaitForSeconds(1.0f);
        StartText.gameObject.SetActive(true);
        iTween.ScaleFrom(StartText.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3, "islocal", true, "easetype", iTween.EaseType.easeOutCirc));
        StartText.text = "1";
        yield return new WaitForSeconds(1.0f);
        StartText.gameObject.SetActive(true);
        iTween.ScaleFrom(StartText.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3, "islocal", true, "easetype", iTween.EaseType.easeOutCirc));
        StartText.text = "2";
        yield return new WaitForSeconds(1.0f);
        StartText.gameObject.SetActive(true);
        iTween.ScaleFrom(StartText.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3, "islocal", true, "easetype", iTween.EaseType.easeOutCirc));
        StartText.text = "3";
        yield return new WaitForSeconds(1.0f);
        StartText.gameObject.SetActive(true);
        iTween.ScaleFrom(StartText.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3, "islocal", true, "easetype", iTween.EaseType.easeOutCirc));
        StartText.text = "Go";
        yield return new WaitForSeconds(1.0f);
        StartText.gameObject.SetActive(false);
        IsGameStart = true;
    }

    void ShowChar()
    {
        RBike rb = Bike.GetComponent<RBike>();
        // Selections are 1-based, so valid values run from 1 to the array length; 0 would index
        // -1.
        rb.SetHelmetTexture(helmets[current_helmet - 1]);
        rb.SetCharJacketTexture(jackets[current_jacket - 1]);
        rb.SetCharPantTexture(pants[current_pant - 1]);
        // ShowChar runs after CreateAiPlayer in Awake, so this assignment leaves RBike.obj on the
        // player's bike rather than the last AI bike.
        RBike.obj = rb;
    }

    public void SendPlayerInfo()
    {
       
    }

    void Update()
    {

    }


}
