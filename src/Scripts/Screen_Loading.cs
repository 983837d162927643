/*
 * Loading screen that persists across scene loads and registers itself with SceneLoader on Start.
 * Show fades it in over a random background and blocks input. Between StartProgress and
 * StopProgress it displays SceneLoader's progress as a percentage and a ball fill.
 * HideLoadingScreen fades it out and turns its camera off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Screen_Loading : MonoBehaviour 
{
    public CanvasGroup canvasGroup;
    public FadeUI fade;
	public BallUIController ballUIController;

    public delegate void OnLoadingShownCallback(Screen_Loading screenLoading);
    public static event OnLoadingShownCallback OnLoadingShown;

    private List<AsyncOperation> asyncOpList;

    public Text lbPercentage;

    public Sprite[] backgroundImages;
    public Image spBackground;
    public Camera cam;

    private SceneLoader.SceneName sceneToLoad;
    private bool active;

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        Singleton<SceneLoader>.instance.LoadingScreenLoaded(this);
        ballUIController.Init();
        ballUIController.startRotation = false;
        canvasGroup.blocksRaycasts = false;
        
    }

    void Update()
    {
        if(active)
        {
            UpdatePercentage();
        }
        // The fade advances every frame, even while the progress display is stopped.
        fade.UpdateFade(Time.deltaTime);
    }

    private void UpdatePercentage()
    {
        float percentage = Singleton<SceneLoader>.instance.GetNormalizedPercentage();
        // The value is truncated, not rounded: 0.737 becomes 73. The quoted % in the format string
        // is a literal, so this prints 73% without multiplying by 100 again.
        float percentageText = (int)(percentage * 100);
        lbPercentage.text = percentageText.ToString("0\'%\'");

		ballUIController.Fill(percentage);
    }

    private System.Action actionOnFadeFinished;

    public void Show(System.Action actionOnShow)
    {
        cam.gameObject.SetActive(true);
        canvasGroup.blocksRaycasts = true;
        // Random.Range with ints excludes the upper bound, so any of the array's sprites can be
        // picked.
        Sprite backgroundImage = backgroundImages[Random.Range(0, backgroundImages.Length)];
        spBackground.sprite = backgroundImage;
        fade.PrepareToFade(0, 1, 0.5f, false, actionOnShow);
    }

    public void StopProgress()
    {
        active = false;
    }

    public void StartProgress()
    {
        active = true;
    }

    public void HideLoadingScreen(System.Action actionOnFadeFinished)
    {
        this.actionOnFadeFinished = actionOnFadeFinished;
        // Input is unblocked as soon as the fade-out starts, and the callback runs before the
        // camera is switched off.
        canvasGroup.blocksRaycasts = false;
        fade.PrepareToFade(1, 0, 0.5f, false, FadeFinishedCallback);
    }

    public void FadeFinishedCallback()
    {
        if(actionOnFadeFinished != null)
        {
            actionOnFadeFinished();
        }
        cam.gameObject.SetActive(false);
    }
}
