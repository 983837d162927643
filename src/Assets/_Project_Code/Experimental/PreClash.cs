using UnityEngine;

public class PreClash : MonoBehaviour
{
    /// <summary>
    /// Init leaves the component unchanged whatever clash is passed.
    /// </summary>
    public void Init(Clash clash)
    {
    }
}
