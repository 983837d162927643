/*
 * Main menu screen that keeps its badges and album progress label in step with the card and
 * tournament progression modules. While enabled it subscribes UpdateExclamations to pack,
 * card-flip and reward events, and removes those subscriptions when disabled. Start also
 * initializes the daily reward machine and moves the audio controller to menu mode; ShowScreen
 * refreshes reward sounds, display and badges each time the screen is shown, and ResetScreen stops
 * the reward sounds and reinitializes the machine.
 */
using UnityEngine;
using UnityEngine.UI;


public class Screen_MainScreen : AbstractScreen
{
	[Header("Main Screen")]
	public CardsProgressionModule cardsProgressionModule;
    public TournamentsProgressionModule tournamentsProgressionModule;
    public PlayerEconomyModule playerEconomy;
	public PlayerConfigModule playerConfig;

	[Header("Visual References")]
    public DailyRewardMachine dailyRewardMachine;

	[Header("Exclamations")]
    public ExclamationNew packsToOpenExclamation;
	public ExclamationNew newCardsOnAlbumExclamation;
    public ExclamationNew newTournamentsExclamation;

	[Header("Album")]
	public Text lbCardsProgression;

	[Header("Tutorial references")]
	public Transform btShop;
	public Transform btOpenBoosters; 
	public GameObject screenButtonFade;
    public Transform rewardMachine;
    public Canvas rewardMachineCanvas;

    /// <summary>
    /// These events are static and keep a reference to this instance, so each subscription must be
    /// matched by the removal in OnDisable.
    /// </summary>
    void OnEnable()
	{
		CardsProgressionModule.OnPackAdded += UpdateExclamations;
		CardsProgressionModule.OnPackRemoved += UpdateExclamations;
        PopUp_OpenPack.OnFlippingCardsEnd += UpdateExclamations;
        MenuController.OnAccumulatedRewardChecked += UpdateExclamations;
	}

	void OnDisable()
	{
		CardsProgressionModule.OnPackAdded -= UpdateExclamations;
		CardsProgressionModule.OnPackRemoved -= UpdateExclamations;
        PopUp_OpenPack.OnFlippingCardsEnd -= UpdateExclamations;
        MenuController.OnAccumulatedRewardChecked -= UpdateExclamations;
  	}


    /// <summary>
    /// Start runs after the first OnEnable, so the subscriptions already exist when the first
    /// refresh happens.
    /// </summary>
    void Start()
    {
        dailyRewardMachine.Init();
        dailyRewardMachine.CheckSounds();
		UpdateExclamations();
        AudioController.instance.GoToMainMenu();
        AudioController.instance.CheckVolumeConfig();
    }

    public override void ResetScreen()
    {
        dailyRewardMachine.StopSounds();
        dailyRewardMachine.Init();
    }

    public override void ShowScreen()
    {
        dailyRewardMachine.CheckSounds();
        dailyRewardMachine.UpdateGUI();
        UpdateExclamations();
    }

    public void UpdateExclamations()
    {
		// Badges appear through Show but are hidden by deactivating their GameObject directly.
		if (cardsProgressionModule.ownedPacks.Count > 0){
			packsToOpenExclamation.Show();
		}else{
			packsToOpenExclamation.gameObject.SetActive(false);
		}

        if (cardsProgressionModule.AreThereUnviewedCards())
		{
            newCardsOnAlbumExclamation.Show();
		}
        else
        {
            newCardsOnAlbumExclamation.gameObject.SetActive(false);
        }

        if (tournamentsProgressionModule.AreThereNewTournaments())
        {
            newTournamentsExclamation.Show();
        } else
        {
            newTournamentsExclamation.gameObject.SetActive(false);
        }

        // The album label text comes from the progression module.
        lbCardsProgression.text = cardsProgressionModule.GetCardsProgressionStr();


    }
}
