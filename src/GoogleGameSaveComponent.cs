/*
 * Captures the current screen into a texture at the end of a frame and passes it to a callback the
 * caller supplies. If capture throws, a stock image loaded through ResourceFactory is passed
 * instead. Both public entry points store the callback in one shared field and start the same
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class GoogleGameSaveComponent : MonoBehaviour
{
	System.Action<Texture2D> _finish_callback = null;

	//============================================================
	// public, protected, private methods
	//============================================================
	public void GenerateScreenshot( System.Action<Texture2D> callback ) 
	{ 
		// If a second call arrives before the earlier coroutine finishes, it overwrites this
		// field, so both captures report to the newest callback.
		_finish_callback = callback;
		
		StartCoroutine( MakeScreenshot() );
	}
	
	public void PrepareScreenshot( System.Action<Texture2D> callback ) 
	{ 
		_finish_callback = callback;
		
		StartCoroutine( MakeScreenshot() );
	}

	//============================================================
	// private methods
	//============================================================
	IEnumerator MakeScreenshot()
	{
		yield return new WaitForEndOfFrame();
		
		Texture2D screenshot = null;
		
		try
		{
			int width = Screen.width;
			int height = Screen.height;
			
			screenshot = new Texture2D( width, height, TextureFormat.RGB24, false );
			screenshot.ReadPixels( new Rect( 0, 0, width, height ), 0, 0 );
			screenshot.Apply();
		}
		catch( System.Exception e )
		{
			// Any capture error falls back to a stock save image.
			screenshot = ResourceFactory.instance.Load( ZaltaRix.ResourceLayer.Global_UI, "01_ui/02_loading_image/save", typeof(Texture2D) ) as Texture2D;
		}
		
		_finish_callback( screenshot );
	}
}
