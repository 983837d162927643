/*
 * Album screen that pages through the album and shows the previous and next buttons only when a
 * page exists in that direction. While enabled, it listens for card removal to refresh the
 * buttons. ShowScreen also returns to the first page and checks for new cards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Screen_Album : AbstractScreen 
{    
    [Header("Data References")]
    public CardsDatabase cardsDatabase;
    public CardsProgressionModule cardsProgression;

    [Header("GUI References")]
    public GameObject albumEntryPrefab;
    public GridLayoutGroup albumGrid;

    public GameObject btPreviousPage;
    public GameObject btNextPage;

    public List<AlbumEntryUI> albumEntries;
    public Album album;

    void Awake()
    {
        album.Init();
    }

    public void NextPage()
    {
        album.NextPage();
        UpdateGUI();
    }

    public void PreviousPage()
    {
        album.PreviousPage();
        UpdateGUI();
    }

    void OnEnable()
    {
        // The static event is unsubscribed in OnDisable, so a disabled screen stops reacting to
        // it.
        CardsProgressionModule.OnRemoveCard += OnRemoveCard;
        UpdateGUI();
    }

    void OnDisable()
    {
        CardsProgressionModule.OnRemoveCard -= OnRemoveCard;
    }

    private void UpdateGUI()
    {
        btPreviousPage.SetActive(!album.IsFirstPage());
        btNextPage.SetActive(!album.IsLastPage());
    }

    void OnRemoveCard()
    {
        UpdateGUI();
    }

    public override void ResetScreen()
    {
        album.GoToPage(0);
        UpdateGUI();
    } 

    public override void ShowScreen()
    {
        album.GoToPage(0);
        UpdateGUI();
        album.CheckNewCards();
    } 
}
