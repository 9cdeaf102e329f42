/*
 * Shows the multiplayer result screen. Open lays out winner and losers from the bike's rank: rank
 * 1 puts the player in the winner slot and awards a prize, and any other rank puts the first AI
 * opponent there. The prize is three times the selected world's entry fee. It is credited at once,
 * while iTween counts the display up from zero through UpdateCoinsText and then calls
 * CoinsAnimFinish. Home and Rematch both return to menu page 3.
 */
using UnityEngine;

using UnityEngine.UI;
public class MultiPlayerFinish : MonoBehaviour {
    
    public StorePage_BM storePageRef;
    public Text WinnerName, LooserName1, LooserName2;
    public Text CoinsText, prizeText;
    public Image WinnerImg, LooserImg1, LooserImg2;
    public static MultiPlayerFinish Instance;
    public bool IsWinner;
    public Button RematchButton;
    public Sprite[] AllPics;

    void Awake () 
	{
		Instance = this;
	}
	
	void Start () 
	{
	
	}
    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Open(bool isWin)
    {
        // Calls made while the screen is already showing are ignored, so the prize is not credited
        // twice.
        if(gameObject.activeSelf)
        {
            return;
        }
        IsWinner = isWin;
        gameObject.SetActive(true);

        // The layout follows the bike's MyRank, not the isWin argument.
        if (BikeUpgrade.Instance.Bike.GetComponent<RBike>().MyRank 
            == 1)
        {
            
            WinnerImg.sprite = AllPics[ConnectingPlayers.PlayerPicNo];
            LooserImg1.sprite = AllPics[ConnectingPlayers.AiProfilePicNo];
            LooserImg2.sprite = AllPics[ConnectingPlayers.AiProfilePicNo2];
            WinnerName.text = ConnectingPlayers.Player_Name.ToString().ToUpper();
            LooserName1.text = ConnectingPlayers.AiName.ToString().ToUpper();
            LooserName2.text = ConnectingPlayers.AiName2.ToString().ToUpper();
            AddPrize();
            Debug.Log("Player Won the match");

        }
        else
        {
            WinnerImg.sprite = AllPics[ConnectingPlayers.AiProfilePicNo];
            LooserImg1.sprite = AllPics[ConnectingPlayers.PlayerPicNo];
            LooserImg2.sprite = AllPics[ConnectingPlayers.AiProfilePicNo2];
            WinnerName.text = ConnectingPlayers.AiName.ToString().ToUpper();
            LooserName1.text = ConnectingPlayers.Player_Name.ToString().ToUpper();
            LooserName2.text = ConnectingPlayers.AiName2.ToString().ToUpper();

            Debug.Log("AI Won the match");
        }

    }

    void AddPrize()
    {
        // Worlds from 3 onward map to PayToPlay index 0 and up. For example, if world 3 costs 100,
        // the prize is 300.
        int prize = SelectMultiPlayerWorld.PayToPlay[SelectWorld_BM.selectedWorld - 3] * 3;
        prizeText.text = prize.ToString();
        // Coins are credited at once, so leaving before the two-second count ends keeps them.
        PlayerPrefManager.ADDCOINS(prize);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", prize, "onupdate", "UpdateCoinsText", "time", 2.0f, "easetype", iTween.EaseType.linear, "oncomplete", "CoinsAnimFinish"));
    }

    void UpdateCoinsText(int val)
    {
        prizeText.text = val.ToString();
    }
    void CoinsAnimFinish()
    {
        // Writes the exact final prize, in case the count-up stopped short, and refreshes the coin
        // balance.
        prizeText.text = (SelectMultiPlayerWorld.PayToPlay[SelectWorld_BM.selectedWorld - 3] * 3).ToString();
        CoinsText.text= PlayerPrefManager.GET_COINS().ToString();
    }

	public void Home()
	{
        AllMenuController_BikeMaster.startwithPage = 3;
		loading.LoadTheLevel("MENU_BIKEMASTER");
	}
	
	public void Rematch()
	{
        AllMenuController_BikeMaster.startwithPage = 3;
        loading.LoadTheLevel("MENU_BIKEMASTER");
        // Disables the button so a second press does not start another load.
        RematchButton.interactable = false;
	}
	
	public void GotRematchRequest()
	{
        int availableCoins = PlayerPrefManager.GET_COINS();
        // The store opens only when the player's coins cannot cover the selected world's entry
        // fee.
        if (availableCoins < SelectMultiPlayerWorld.PayToPlay[SelectWorld_BM.selectedWorld - 3])
        {
            storePageRef.Open();
        }
    }

	public void OpenStore()
	{
        storePageRef.Open();
	}
}
