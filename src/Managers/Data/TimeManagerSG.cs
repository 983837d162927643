public partial class GameState {

    [System.Serializable]
    public class TimeManagerSG
    {
        public long lastDateTimeTicks;

        public TimeManagerSG()
        {
            SetDefaultValues();
        }

        public void SetDefaultValues()
        {
            // `MinValue.Ticks` is 0, which `TimeManager.OverwriteData` reads as no saved time.
            lastDateTimeTicks = System.DateTime.MinValue.Ticks;
        }
    }
}
