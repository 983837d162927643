/*
 * Holds sc and hc balances plus an accumulated hc amount kept apart from the balance. Each mutator
 * writes the values straight into the saved game, and deposits and withdrawals also raise
 * OnBalanceChanged with the new balances. Prices are paid and checked in hc only.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Player/Player Economy Config")]
public class PlayerEconomyModule : Module
{
  public delegate void OnBalanceChangedCallback(int currentSC, int currentHC);
  public static event OnBalanceChangedCallback OnBalanceChanged;

  public int sc;
  public int hc;
  public int accumHC;

  public PlayerConfigModule playerConfig;

  #region PLUS

  public void DepositSC (int sc)
  {
    this.sc += sc;
    this.UpdateSavedGame();
    this.FireBalanceChanged();
  }

  public void DepositHC(int hc)
  {
    this.hc += hc;
    this.UpdateSavedGame();
    this.FireBalanceChanged();
  }

  public void AccumulateHC(int accumHC)
  {
    this.accumHC += accumHC;
    this.UpdateSavedGame();
  }

  /// <summary>
  /// Moves the held amount into hc: hc 50 with accumHC 20 becomes hc 70 and accumHC 0. Neither this
  /// method nor AccumulateHC raises OnBalanceChanged.
  /// </summary>
  public void ApplyAccumulated()
  {
    this.hc += this.accumHC;
    this.accumHC = 0;
    this.UpdateSavedGame();
  }

#endregion PLUS

#region MINUS

  public void WithdrawSC(int withdrawnSC)
  {
    this.sc -= withdrawnSC;
    this.UpdateSavedGame();
    this.FireBalanceChanged();
  }

  public void WithdrawHC(int withdrawnHC)
  {
    this.hc -= withdrawnHC;
    this.UpdateSavedGame();
    this.FireBalanceChanged();
  }

#endregion MINUS

  public override void UpdateSavedGame()
  {
    this.savedGame.playerEconomySG.sc = this.sc;
    this.savedGame.playerEconomySG.hc = this.hc;
    this.savedGame.playerEconomySG.accumHC = this.accumHC;
  }

  public void PayPrice(Price price)
  {
    this.WithdrawHC(price.hcPrice);
  }

  public bool IsEnoughMoney(Price price)
  {
    // A null price counts as affordable. Only hcPrice is compared, so hcPrice 30 with hc 30
    // returns true.
    bool ret = true;

    if (price != null)
    {
      ret = (price.hcPrice <= this.hc);
    }

    return ret;
  }

  public override void Init()
  {
    sc = 0;
    hc = 0;
  }

  public override void OverwriteData()
  {
    this.sc = this.savedGame.playerEconomySG.sc;
    this.hc = this.savedGame.playerEconomySG.hc;
    this.accumHC = this.savedGame.playerEconomySG.accumHC;
  }

  void FireBalanceChanged()
  {
    if (PlayerEconomyModule.OnBalanceChanged != null)
    {
      PlayerEconomyModule.OnBalanceChanged(this.sc, this.hc);
    }
  }

  public override void SetDefaultData(GameState savedGame)
  {
    base.SetDefaultData(savedGame);
    this.savedGame.playerEconomySG.SetDefaultValues();
  }
}
