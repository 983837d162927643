[System.Serializable]
public class Price
{
  public int hcPrice;
}
