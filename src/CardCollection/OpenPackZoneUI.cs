/*
 * Tracks whether something overlaps this 2D trigger. Any collider that enters sets the flag and
 * any collider that leaves clears it, without checking which collider it is. PackCardsUI reads the
 * flag when a drag ends and then calls Reset.
 */
using UnityEngine;

public class OpenPackZoneUI : MonoBehaviour
{
    public RectTransform topPack;
    public RectTransform myRectTransform;

    private bool packCardInZone;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        PackInZone();
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        PackOutOfZone();
    }

    private void PackInZone()
    {
        packCardInZone = true;
    }

    private void PackOutOfZone()
    {
        packCardInZone = false;
    }

    public bool IsPackInZone()
    {
        return packCardInZone;
    }

    public void Reset()
    {
        this.packCardInZone = false;
    }
}
