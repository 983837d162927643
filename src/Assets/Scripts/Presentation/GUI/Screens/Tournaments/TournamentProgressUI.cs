/*
 * Draws a tournament's progress as a row of tinted slices, one per reward level. Init reads the
 * tournament's state from progression and lays out the slices. UpdateGUI then tints won levels
 * with onTintColor.
 */
using UnityEngine;

using UnityEngine.UI;


public class TournamentProgressUI:MonoBehaviour
{
    private Tournament tournament;
    private TournamentsProgressionModule.TournamentState tournamentState;
    public TournamentsProgressionModule tournamentProgresssion;

    [Header("GUI References")]
    public Color offTintColor;
    public Color onTintColor;

    public RectTransform slicesContainer;
    public Image[] progressSlices;


    public void Init(Tournament tournament)
    {
        this.tournament = tournament;

        this.tournamentState = tournamentProgresssion.GetTournamentStateById(tournament.id);
        SetupSlices();
    }

    public void UpdateGUI()
    {
        // Wins are clamped to the number of levels so the loop never indexes past the active
        // slices. For example, 7 wins in a 5-level tournament lights 5 slices.
        var progress = Mathf.Clamp(tournamentState.numberOfWonMatches, 0, this.tournament.rewardsByLevel.Length);
        for (int i = 0; i < progress; i++)
        {
            this.progressSlices[i].color = onTintColor;
        }
    }

    public void SwitchOnSlices(int numSlicesTuSwitchOn)
    {
        for (int i = 0; i < numSlicesTuSwitchOn; i++)
        {
            this.progressSlices[i].color = onTintColor;
        }
    }

    private void DisableAllSlices()
    {
        for (int i = 0; i < this.progressSlices.Length; i++)
        {
            this.progressSlices[i].gameObject.SetActive(false);
            this.progressSlices[i].color = offTintColor;
        }
    }

    public void SetupSlices()
    {
        // Every slice is hidden and reset to offTintColor first, so slices beyond this
        // tournament's level count stay hidden and earlier tints are cleared.
        this.DisableAllSlices();

        var numSlices = tournament.rewardsByLevel.Length;
       
        float offsetX = 25.0f; //In pixels

        // Slices overlap their neighbours by offsetX yet together span the container width. With
        // width 300 and 4 slices, 375/4 gives 93.75-wide slices placed 68.75 apart. The last one
        // then ends 3*68.75+93.75 = 300 from the first slice's start.
        float parentLength = this.slicesContainer.sizeDelta.x + (numSlices - 1)*offsetX;
        float newSize = parentLength / numSlices;

        Vector3 firstImagePosition = this.progressSlices[0].transform.localPosition;

        for (int i = 0; i < numSlices; i++)
        {
            Vector2 newSizeChild = this.progressSlices[i].rectTransform.sizeDelta;
            newSizeChild.x = newSize;
            this.progressSlices[i].rectTransform.sizeDelta = newSizeChild;
            
            Vector3 newPosition = firstImagePosition;
            newPosition.x += (newSize - offsetX) * i;
            this.progressSlices[i].transform.localPosition = newPosition;

            this.progressSlices[i].gameObject.SetActive(true);
        }
    }
}
