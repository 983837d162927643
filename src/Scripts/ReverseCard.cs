/*
 * A face-down card in the pack-opening popup that flips when clicked. Init places the album card
 * sprite under flippedCardParent, hidden and turned toward cameraRight, and queues FlipBackCard. A
 * click sets flippingCard, after which Update runs the queued phase each frame. FlipBackCard turns
 * and fades out the back face, then hands over to FlipFrontCard, which turns the front into view
 * and fades in the sprite and text before notifying the popup. A video card needs a completed
 * rewarded video before it flips.
 */
using UnityEngine;

public class ReverseCard : MonoBehaviour 
{
    public bool isVideoCard;
    public GameObject flippedCardParent;
    public SpriteRenderer backFace;
    public SpriteRenderer[] extraRenderers;
    public ParticleSystem videoCardParticles;

    private bool flippingCard;
    private bool flipped;
    /// <summary>
    /// The flip phase that Update runs: FlipBackCard after Init, switched to FlipFrontCard
    /// mid-flip, and null after ResetValues.
    /// </summary>
    private System.Action currentFlipAction;
    private Quaternion srcRotation, dstRotation;
    private Color srcColor, dstColor;
    private AnimationCurve alphaCurveBackFace, alphaCurveFrontFace;
    private AlbumCardSprite albumCardSprite;
    private NumberedCard card;

    private float currentTimer;

    private PopUp_OpenPack openPackScreen;

    [Header("Card text references")]
    public CardText cardText;

    public CanvasGroup cardTextCanvas;

    public void Init(PopUp_OpenPack openPackScreen, AlbumCardSprite albumCardSprite, NumberedCard card, 
        Vector3 cameraRight, AnimationCurve alphaCurveBackFace, AnimationCurve alphaCurveFrontFace)
    {
        this.openPackScreen = openPackScreen;
        srcColor = Color.white;
        dstColor = Color.white;
        // dstColor is white with zero alpha, and serves as the hidden state for both faces.
        dstColor.a = 0; 

        this.albumCardSprite = albumCardSprite;
        this.card = card;
        this.alphaCurveBackFace = alphaCurveBackFace;
        this.alphaCurveFrontFace = alphaCurveFrontFace;
        cardText.UpdateGUI(card);

        albumCardSprite.transform.parent = flippedCardParent.transform;
        albumCardSprite.transform.localPosition = Vector3.zero;
        albumCardSprite.transform.localScale = Vector3.one;
        albumCardSprite.transform.localRotation = Quaternion.identity;

        srcRotation = backFace.transform.localRotation;
        // The back face turns toward -cameraRight, while the front starts turned toward
        // cameraRight and ends at its identity rotation.
        dstRotation = Quaternion.LookRotation(-cameraRight);
        flippedCardParent.transform.localRotation = Quaternion.LookRotation(cameraRight);

        albumCardSprite.spCollapsedCardRenderer.color = dstColor;
        cardTextCanvas.alpha = 0;

        currentTimer = 0;

        currentFlipAction = FlipBackCard;

        if (isVideoCard)
        {
            EnableParticles();
        }
    }

    public void DestroyCard()
    {
        Destroy(albumCardSprite.gameObject);
    }

    public void SetActive(bool active)
    {
        for (int i = 0; i < extraRenderers.Length; i++)
        {
            extraRenderers[i].gameObject.SetActive(active);
        }

        gameObject.SetActive(active);
    }

    public void ResetValues()
    {
        backFace.color = srcColor;
        for (int i = 0; i < extraRenderers.Length; i++)
        {
            extraRenderers[i].color = srcColor;
        }
        cardTextCanvas.alpha = 0;
        albumCardSprite.spCollapsedCardRenderer.color = dstColor;
        backFace.transform.localRotation = Quaternion.identity;

        flippingCard = false;
        flipped = false;
        currentFlipAction = null;
        currentTimer = 0;

        if (videoCardParticles != null)
        {
            videoCardParticles.gameObject.SetActive(false);
        }
        // This destroys the album sprite, so Init must be called with a new sprite before the card
        // is reused.
        DestroyCard();
    }

    public bool IsFlipped()
    {
        return flipped;
    }

    void OnMouseDown()
    {
        // Clicks are ignored while a flip runs or after it has finished.
        if(!IsFlipped() && !flippingCard)
        {
            if(isVideoCard)
            {
                 // FlipCard runs only from the success callback, one frame after a completed
                 // video. A skipped video leaves the card face down.
                 Singleton<AdsManager>.instance.ShowVideoRewarded(FlipCard, AdsManager.VideoRewardPlacement.VIDEO_CARD);
            }
            else
            {
                FlipCard();
            }
        }
    }

    private void FlipCard()
    {
        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_OPEN_POPUP, false);
        flippingCard = true;
        if (isVideoCard)
        {
            // The extra card is granted as the flip starts, not when it ends.
            openPackScreen.GiveExtraCard(card);
        }
    }

    private void FlipBackCard()
    {
        // t is taken before this frame's delta is added, so each phase starts at t = 0 and lasts
        // 0.25 s. At 60 fps that is about 16 frames, the last one with t slightly over 1, which
        // the Lerp calls clamp.
        float t = currentTimer / 0.25f;
        currentTimer += Time.deltaTime;
        backFace.transform.localRotation = Quaternion.Lerp(srcRotation, dstRotation, t);
        Color nextColor = Color.Lerp(srcColor, dstColor, alphaCurveBackFace.Evaluate(t));
        backFace.color = nextColor;
        for(int i = 0; i < extraRenderers.Length; i++)
        {
            extraRenderers[i].color = nextColor;
        }
        if(t >= 1)
        {
            // The front phase starts from the parent rotation set in Init and ends at identity.
            srcRotation = flippedCardParent.transform.localRotation;
            dstRotation = Quaternion.identity;
            currentFlipAction = FlipFrontCard;
            currentTimer = 0;
            albumCardSprite.CheckExclamation();
        }
    }

    private void FlipFrontCard()
    {
        float t = currentTimer / 0.25f;
        currentTimer += Time.deltaTime;
        flippedCardParent.transform.localRotation = Quaternion.Lerp(srcRotation, dstRotation, t);
        albumCardSprite.spCollapsedCardRenderer.color = Color.Lerp(dstColor, srcColor, alphaCurveFrontFace.Evaluate(t));
        cardTextCanvas.alpha = Mathf.Lerp(0, 1, alphaCurveFrontFace.Evaluate(t));

        if (t >= 1)
        {
            flipped = true;
            flippingCard = false;
            currentTimer = 0;
            // The popup is notified once per card, after the card is marked flipped.
            openPackScreen.CheckState();
        }
    }

    private void EnableParticles()
    {
        videoCardParticles.gameObject.SetActive(true);
    }

    void Update()
    {
        if(flippingCard && !flipped)
        {
            currentFlipAction();
        }
    }
}
