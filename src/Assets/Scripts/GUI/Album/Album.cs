/*
 * Shows the card album as pages of slots, where each AlbumEntryUI is one slot position holding
 * that slot's cards for every page. Cards are placed by number and re-placed when
 * CardsProgressionModule reports additions. A page turn plays the page animation and, once
 * showPageTimer fires, shows the new page. Showing a page marks its new cards as viewed and lights
 * the next-page exclamation if a later page still holds unviewed ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class Album : MonoBehaviour
{
    public const string TURN_PAGE_STATE = "Album_Page_01";
    public const string TURN_PAGE_TRIGGER = "TURN_PAGE";
    public const string SPEED_PARAMETER = "SPEED";

    /// <summary>
    /// Animator hashes computed in Init from the state and parameter names above.
    /// </summary>
    private int turnPageStateHash;
    private int speedParameterHash;

    private bool turningPage;

    /// <summary>
    /// Index of the last page, not a page count.
    /// </summary>
    private int numPages;
    private int currentPage;

    public RealTimeTimer showPageTimer;
    public CardsDatabase cardsDatabase;
    public CardsProgressionModule cardsProgression;

    public Animator pageAnimator;

    public AlbumEntryUI[] albumEntries;
    public GameObject[] fxEntries;

    public CardDetails cardDetails;

    [Header("Exclamations")]
    public ExclamationNew nextPageExclamation;

    void OnEnable()
    {
        CardsProgressionModule.OnCardsAdded += OnCardsAdded;
    }

    void OnDisable()
    {
        CardsProgressionModule.OnCardsAdded -= OnCardsAdded;
    }

    void OnCardsAdded()
    {
        CheckAlbumCards();
    }

    void CheckAlbumCards()
    {
        // Safe to repeat, because AlbumEntryUI.PlaceCard skips a card whose ID is already placed.
        for(int i=0; i<cardsProgression.cardsCollection.Count; i++)
            PlaceCard(cardsProgression.cardsCollection[i]);
    }

    public void Init()
    {
        turnPageStateHash = Animator.StringToHash(TURN_PAGE_STATE);
        speedParameterHash = Animator.StringToHash(SPEED_PARAMETER);
        showPageTimer.Init(ShowCurrentPage);
        // Entries are initialised before CheckAlbumCards because PlaceCard adds to the list each
        // entry creates in its Init.
        for (int i = 0; i < albumEntries.Length; i++)
            albumEntries[i].Init(this);

        CheckAlbumCards();
        
        // For example, 25 numbered cards and 12 slots give ceil(25/12) - 1 = 2, so the pages are 0
        // to 2.
        numPages = Mathf.CeilToInt((float)cardsDatabase.numberedCards.Length / albumEntries.Length) - 1;
        currentPage = 0;
        ShowCurrentPage();
    }

    public void PlaceCard(CardCollectionEntry cardCollectionEntry)
    {
        NumberedCard card = cardCollectionEntry.card;
        // The page is the card number divided by the slot count, truncated, and the slot is the
        // remainder. With 12 slots, card 14 goes to page 1, slot 2, matching ShowPage's cardIndex
        // of slot + page × slots.
        int newPageNum = (int)((float)card.number / albumEntries.Length);

        int rest = card.number % albumEntries.Length;
        albumEntries[rest].PlaceCard(cardCollectionEntry, newPageNum, rest, cardCollectionEntry.amount);
    }

    void ShowPage(int page)
    {
        for(int i=0; i < albumEntries.Length; i++)
        {
            // The index uses currentPage rather than page, and every caller in this class passes
            // currentPage. entryNumber stays empty past the end of numberedCards.
            int cardIndex = i + currentPage * albumEntries.Length;
            string entryNumber = string.Empty;
            if (cardIndex < cardsDatabase.numberedCards.Length)
                entryNumber = cardsDatabase.numberedCards[cardIndex].formattedNumberEmptySquare;

            albumEntries[i].ShowPage(page, entryNumber);
        }
    }

    public void CheckNewCards()
    {
        for (int i = 0; i < albumEntries.Length; i++)
            albumEntries[i].CheckNewCards();

        //Check other pages
        bool newCards = false;
        // Only pages after the current one are scanned, so new cards on earlier pages never light
        // the exclamation.
        for(int p = currentPage + 1; p <= numPages; p++)
        {
            for (int i = 0; i < albumEntries.Length; i++)
            {
                if(albumEntries[i].AreThereNewCardsOnPage(p))
                {
                    newCards = true;
                    break;
                }
            }

            if (newCards)
                break;
        }

        if (newCards)
            nextPageExclamation.Show();
        else
            nextPageExclamation.gameObject.SetActive(false);
    }



    public void GoToPage(int page)
    {
        currentPage = page;
        ShowCurrentPage();
    }

    public void ShowCurrentPage()
    {
        ShowPage(currentPage);
        turningPage = false;
        showPageTimer.ResetTimer();
        CheckNewCards();
    }

    public bool IsFirstPage()
    {
        return currentPage <= 0;
    }

    public bool IsLastPage()
    {
        return currentPage >= numPages;
    }

    public void NextPage()
    {
        // CheckFXEntries runs before currentPage increments, so it reflects the page being turned
        // away from. The content switches when showPageTimer calls ShowCurrentPage. Neither
        // page-turn method checks IsLastPage or IsFirstPage itself.
        pageAnimator.Rebind();

        CheckFXEntries();

        pageAnimator.Play(turnPageStateHash);
        turningPage = true;
        currentPage++;
        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_PASS_SCREEN);
    }

    public void PreviousPage()
    {
        // Here the page decrements first, so CheckFXEntries reflects the page being turned to. The
        // animation then runs backwards at speed -1, starting from normalized time 0.25.
        currentPage--;
        turningPage = true;
        pageAnimator.Rebind();
        CheckFXEntries();
        pageAnimator.SetFloat(speedParameterHash, -1f);
        pageAnimator.Play(turnPageStateHash,0,0.25f);
        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_PASS_SCREEN);
    }

    void CheckFXEntries()
    {
        // fxEntries is indexed in step with albumEntries, so it needs at least as many elements.
        for (int i = 0; i < albumEntries.Length; i++)
            fxEntries[i].SetActive(albumEntries[i].IsFilled(currentPage));
    }

    public void ShowCardDetails(NumberedCard card)
    {
        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_BUTTON_CLICK);
        cardDetails.gameObject.SetActive(true);
        cardDetails.Init(card);
    }

    void Update()
    {
        // The timer gets scaled delta time only while a turn is in progress. ShowCurrentPage
        // clears turningPage and resets the timer.
        if(turningPage)
            showPageTimer.Update(Time.deltaTime);
    }
}
