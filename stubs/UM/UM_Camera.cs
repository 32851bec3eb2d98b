// Stand-in for Ultimate Mobile's UM_Camera and UM_ImageSaveResult: there is no gallery, so nothing is saved.
using System;

public class UM_ImageSaveResult
{
	public bool IsSucceeded;
}

public class UM_Camera : SA_Singleton<UM_Camera>
{
	public event Action<UM_ImageSaveResult> OnImageSaved;

	public void SaveScreenshotToGallery()
	{
		if (OnImageSaved != null)
			OnImageSaved(new UM_ImageSaveResult { IsSucceeded = false });
	}
}
