/*
 * Base class for menu screens on a canvas rendered by a GUI camera. Init stores the camera,
 * assigns it to the canvas and sizes the screen rect to the camera's full visible area. Subclasses
 * must implement ResetScreen and may override ShowScreen.
 */
using UnityEngine;


public abstract class AbstractScreen: MonoBehaviour
{
	public RectTransform rectTransform;

	public Camera guiCam;

    public UnityEngine.UI.GraphicRaycaster graphicRaycaster;
	
	public virtual void Init(Camera guiCam){

		this.guiCam = guiCam;
        canvas.worldCamera = guiCam;
		FitScreen();
    }

    public void FitScreen()
    {
		// Orthographic size is half the view height; size 5 with a 16:9 aspect gives 10 by about
		// 17.78 units.
		float height = 2f * guiCam.orthographicSize;
		float width = height * guiCam.aspect;
		
		rectTransform.sizeDelta = new Vector2(width,height);
	}

	public ScreenData screenData;

    public Canvas canvas;
	
    public ScreenData.Screen GetTypeScreen()
    {
		return screenData.screen;
	}


	public virtual void ShowScreen()
	{

	}

	public abstract void ResetScreen();

    public void EnableRaycaster()
    {
        if (graphicRaycaster != null)
        {
            graphicRaycaster.enabled = true;
        }
    }

    public void DisableRaycaster()
    {
        graphicRaycaster.enabled = false;
    }
}
