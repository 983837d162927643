/*
 * Shows match time and score: the time label changes every frame, while the score label and pause
 * button change only when UpdateGUI runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class ScoreUI : MonoBehaviour
{
    public MatchController matchController;
    public PlayerConfigModule playerConfig;

    [Header("GUI References")]
    public Text lbMatchTime;
    public Text lbMatchResult;
    public GameObject btPause;

    void Start()
    {
        UpdateGUI();
    }

    void Update()
    {
        if(matchController.GetMatchState() == MatchController.MatchState.PLAY_TIME)
        {
            lbMatchTime.text = matchController.GetFormattedMatchTime();
        }
        else
        {
            // Outside PLAY_TIME this text takes the clock's place.
            lbMatchTime.text = "LAST CHANCE!";
        }
    }

    public void UpdateGUI()
    {
        // Builds "my - enemy", e.g. "2 - 1"; the pause button shows only once the game tutorial is
        // passed.
        StringBuilder sb = new StringBuilder();
        sb.Append(matchController.GetMyTeamScore().ToString());
        sb.Append(" - ");
        sb.Append(matchController.GetEnemyTeamScore().ToString());

        lbMatchResult.text = sb.ToString();

        btPause.gameObject.SetActive(playerConfig.gameTutorialPassed);
    }
}
