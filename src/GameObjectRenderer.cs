/*
 * Renders GameObjects offscreen into Texture2D images, one request at a time. The constructor
 * builds a hidden root at x = -200 carrying a coroutine host, a disabled orthographic camera, a
 * canvas and a default render texture. AddRenderToQueue queues requests, and StartQueue dequeues
 * one only while _renderInProgress is false. RenderPrep stages the object and configures the
 * camera. RenderGameObjectRoutine then captures the pixels, passes the image to the caller's
 * callback, destroys the objects marked for cleanup, clears the flag and starts the next request.
 * Render textures are kept per size and reused.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;


public class GameObjectRenderer
{

	/// <summary>
	/// Empty MonoBehaviour subclass, so this plain class can run coroutines through a component on
	/// the root object.
	/// </summary>
	private class MonoBehaviourWrapper : MonoBehaviour
	{

	}

	#region Members
	//Render settings
	private float position;

	//Base objects
	private Dictionary<string, GameObject> _cache;
	private Queue<RenderConf> _renderQueue;
	/// <summary>
	/// One render texture per requested width and height, created on first use.
	/// </summary>
	private Dictionary<Vector2, RenderTexture> _renderTextures;
	private GameObject _rootObj;
	private Camera _camera;
	private GameObject _canvas;

	//Flags
	private bool _renderInProgress;

	//Consts
	private readonly float RENDER_OFFSET = -200f;
	private readonly int DEFAULT_RT_WIDTH = 1200;
	private readonly int DEFAULT_RT_HEIGHT = 627;

	private readonly Color DEFAULT_CAMERA_BG_COLOR = Color.white;
	private readonly float DEFAULT_CAMERA_ORTHO_SIZE = 6.9f;
	#endregion


	public GameObjectRenderer ()
	{
		_cache = new Dictionary<string, GameObject> ();
		_renderQueue = new Queue<RenderConf> ();
		_renderTextures = new Dictionary<Vector2, RenderTexture> ();

		SetUp ();
	}

	#region Setup
	private void SetUp ()
	{
		_rootObj = new GameObject ("Screenshot Root");
		_rootObj.AddComponent<MonoBehaviourWrapper> ();
		// Offsets the root 200 units along x, so staged objects sit away from the scene origin.
		_rootObj.transform.position = new Vector3 (RENDER_OFFSET, 0, 0);

		//Create a initial render texture with the default dimensions
		Vector2 size = new Vector2 (DEFAULT_RT_WIDTH, DEFAULT_RT_HEIGHT);
		GetOrGenRenderTexture (size);

		_camera = GenerateCamera ();
		_canvas = GenerateCanvasObj (_rootObj, _camera);

		// GetComponent<MonoBehaviour> finds the wrapper added above, which hosts the coroutine.
		_rootObj.GetComponent<MonoBehaviour> ().StartCoroutine (WaitToStart ());
	}

	private IEnumerator WaitToStart ()
	{
		// Holding the flag through the first frame makes any request queued meanwhile wait.
		// WaitToStart then drains the queue itself.
		_renderInProgress = true;
		yield return new WaitForEndOfFrame ();
		_renderInProgress = false;

		StartQueue ();
	}
	#endregion

	#region Queue management

	//This method adds the RenderConfiguration to the queue of render requests
	public void AddRenderToQueue (RenderConf configuration)
	{				
		_renderQueue.Enqueue (configuration);
		// While a render runs, the request just waits. The running routine calls StartQueue when
		// it finishes.
		if (!_renderInProgress) {			
			StartQueue ();
		}
	}

	//This method dequeues the next RenderConfiguration that is waiting, and starts the render
	//Regardless of if another call is made in the middle of the call, the _renderInProgress bool 
	//will prevent multiple render requests from occuring at once
	private void StartQueue ()
	{
		if (_renderInProgress) {
			return;
		}
		// An empty queue leaves the flag false, so the next AddRenderToQueue starts a render at
		// once.
		if (_renderQueue.Count > 0) {
			_renderInProgress = true;
			RenderPrep (_renderQueue.Dequeue ());
		}
	}
	#endregion

	#region Render Config Methods
	private RenderTexture GetOrGenRenderTexture (Vector2 size)
	{
		// Vector2 keys compare by value, so asking for 1200x627 twice returns the same texture.
		// New textures get a 24-bit depth buffer.
		if (!_renderTextures.ContainsKey (size)) {
			RenderTexture rt = new RenderTexture ((int)size.x, (int)size.y, 24);
			rt.Create ();
			_renderTextures.Add (size, rt);
		}
		return _renderTextures [size];
	}

	private Camera GenerateCamera ()
	{
		GameObject cameraObj = new GameObject ("Screenshot Camera");

		cameraObj.tag = "Untagged";
		Camera cameraComponent = cameraObj.AddComponent<Camera> ();

		// Disabled so it never draws as a scene camera; it renders only through the explicit
		// Render call in the routine.
		cameraComponent.enabled = false;
		cameraComponent.depth = -1;
		cameraComponent.orthographic = true;
		cameraComponent.backgroundColor = DEFAULT_CAMERA_BG_COLOR;
		cameraComponent.orthographicSize = DEFAULT_CAMERA_ORTHO_SIZE;
		cameraComponent.targetTexture = (RenderTexture)_renderTextures.Values.GetEnumerator ().Current;

		cameraObj.transform.SetParent (_rootObj.transform, false);
		// Sits one unit behind the root on z and faces the objects placed at the root's local
		// origin.
		cameraObj.transform.localPosition = new Vector3 (0f, 0f, -1f);

		cameraComponent.rect = new Rect (0, 0, 1, 1);

		return cameraComponent;
	}

	private void ConfigureCamera (Camera cameraObj, RenderConf configuration)
	{
		if (configuration.BackgroundColor.HasValue) {
			cameraObj.backgroundColor = configuration.BackgroundColor.Value;
		}

		cameraObj.orthographic = true;
		cameraObj.orthographicSize = 6.9f;
		// For example, 1200x627 gives an aspect of about 1.914. With an orthographic size of 6.9,
		// the view is 13.8 units tall and about 26.4 wide.
		cameraObj.aspect = (float)configuration.Width / (float)configuration.Height;

		Vector2 size = new Vector2 (configuration.Width, configuration.Height);

		//Rendertexture
		RenderTexture rt = GetOrGenRenderTexture (size);
		rt.Create ();
		cameraObj.targetTexture = rt;

		cameraObj.rect = new Rect (0, 0, 1, 1);

		cameraObj.enabled = true;
	}

	private void AddObjectsToCanvas (GameObject canvasObj, GameObject[] objects)
	{
		foreach (var obj in objects) {
			
			// The object itself is used, not a copy, so overlays are moved out of their previous
			// parent.
			var instance = obj;

			instance.transform.SetParent (canvasObj.transform, false);
			instance.transform.localScale = new Vector3 (1, 1, 1);
			// Zero offsets make the rect's edges match its anchors.
			instance.GetComponent<RectTransform> ().offsetMin = new Vector2 (0, 0);
			instance.GetComponent<RectTransform> ().offsetMax = new Vector2 (0, 0);
		}
	}
	#endregion

	#region Rendering
	private void RenderPrep (RenderConf configuration)
	{
		GameObject objectToRender;
		// The cache is keyed by object name. A cached object is used as it is and never cloned.
		bool containsKey = CacheContainsObjWithName (configuration.ToRender.name);
		if (containsKey) {
			Debug.Log ("[GameObjectRenderer] Cached object detected! Using that...");
			objectToRender = _cache [configuration.ToRender.name];
			if (_cache [configuration.ToRender.name] == null) {
				Debug.Break ();
			}
		} else {
			// With CloneMainObject, a copy is staged and the original is untouched. Otherwise the
			// original itself is reparented under the renderer.
			objectToRender = (configuration.CloneMainObject) ? UnityEngine.GameObject.Instantiate (configuration.ToRender) : configuration.ToRender;
			objectToRender.SetActive (true);
		}

		objectToRender.SetActive (true);

		Bounds combinedBounds = GetAggragateBounds (objectToRender);

		bool objectIsUIObject = configuration.IsObjectUIElement;

		//The overlay list holds the locations of object that overlay the primary object, such as Text and Image objects over a container
		var overlayList = new List<GameObject> ();

		//Assign the overlay objects to the canvas object
		if (configuration.OverlayObjs != null) {
			overlayList.AddRange (configuration.OverlayObjs.ToArray ());
			AddObjectsToCanvas (_canvas, overlayList.ToArray ());
		}

		//Configure the camera
		ConfigureCamera (_camera, configuration);


		//See if the object is a UI object
		if (objectIsUIObject) {
			Debug.Log ("[GameObjectRenderer] Game object to be rendered is a UI object!");
			var currentPosition = objectToRender.transform.position;
			// UI objects go under the canvas so the screenshot camera draws them. The local
			// position is reset further down either way.
			objectToRender.transform.SetParent (_canvas.transform, false);
			objectToRender.transform.position = currentPosition;
		} else {
			objectToRender.transform.SetParent (_rootObj.transform, false);

			var scriptsAttachedToObject = objectToRender.GetComponents<MonoBehaviour> ();
			// Scripts on non-UI objects are disabled so their behaviour does not run while the
			// object is staged.
			foreach (var behaviour in scriptsAttachedToObject) {
				behaviour.enabled = false;
			}
		}
		objectToRender.transform.localPosition = new Vector3 (0, 0, 0);
		// Layer 5 is Unity's built-in UI layer.
		objectToRender.layer = 5;

		if (configuration.PositionOffset.HasValue) {
			// Applied after the reset to the origin. For example, an offset of (0, 1, 0) raises
			// the object one unit in the frame.
			objectToRender.transform.localPosition += configuration.PositionOffset.Value;
		}

		if (configuration.Scale.HasValue) {
			objectToRender.transform.localScale = configuration.Scale.Value;
		}

		var objectsToClean = new List<GameObject> ();
		// Clones are always destroyed after capture, since they would otherwise stay under the
		// root. Originals are destroyed only when CleanUpMainObject is set.
		if (configuration.CloneMainObject || configuration.CleanUpMainObject)
			objectsToClean.Add (objectToRender);
		
		if (configuration.CleanUpOverlayObjects)
			objectsToClean.AddRange (overlayList);

		_rootObj.GetComponent<MonoBehaviour>().StartCoroutine (RenderGameObjectRoutine (_camera, _rootObj, configuration.Width, configuration.Height, configuration.Outro, objectsToClean));
		return;
	}

	public IEnumerator RenderGameObjectRoutine (Camera cameraObj, GameObject rootObj, int width, int height, Action<Texture2D> outro, List<GameObject> toClean)
	{
		//Wait till end of frame to prevent race condition with in engine setup. Otherwise there can be errors in copying to render textures and unhelpful errors
		yield return new WaitForEndOfFrame ();

		//Initialize the texture2D
		RenderTexture currentRT = RenderTexture.active;

		// The previous active texture is saved first and restored after the read, so ReadPixels
		// copies from the camera's target without disturbing other rendering.
		RenderTexture.active = cameraObj.targetTexture;
		cameraObj.Render ();

		// Width and height come from the same configuration that picked the target texture, so the
		// read covers the whole target. RGB24 stores no alpha.
		Texture2D image = new Texture2D (width, height, TextureFormat.RGB24, false);
		image.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		image.Apply ();

		RenderTexture.active = currentRT;

		// The renderer keeps no reference to the image; the callback receives it and owns it from
		// here.
		outro (image);

		//Pause to ensure any errors that come up during screenshotting are captured before cleanup begins
		yield return new WaitForEndOfFrame ();

		//Clean up
		foreach (var objectToClean in toClean) {
			// Unity's equality treats destroyed objects as null, so anything already destroyed is
			// skipped.
			if (objectToClean != null) {
				UnityEngine.Object.Destroy (objectToClean);
			}
		}

		// Clearing the flag before StartQueue is what lets the next queued request begin.
		_renderInProgress = false;
		StartQueue ();
	}

	private GameObject GenerateCanvasObj (GameObject rootObj, Camera cameraObj)
	{
		GameObject canvasObj = new GameObject ("ScreenshotOverlay", new Type[] {
			typeof(Canvas)
		});
		canvasObj.transform.SetParent (rootObj.transform, false);
		canvasObj.transform.localPosition = Vector3.zero;

		canvasObj.GetComponent<Canvas> ().renderMode = RenderMode.ScreenSpaceOverlay;
		// The camera is set because the canvas ends in ScreenSpaceCamera mode, which draws its UI
		// through that camera.
		canvasObj.GetComponent<Canvas> ().worldCamera = cameraObj;
		canvasObj.GetComponent<Canvas> ().renderMode = RenderMode.ScreenSpaceCamera;
		canvasObj.GetComponent<Canvas> ().sortingLayerName = "Default";

		return canvasObj;
	}

	#endregion

	#region Helper methods
	public void ClearAllCachedObjects ()
	{
		// Destroys every cached object before emptying the dictionary.
		foreach (var gameObject in _cache.Values) {
			UnityEngine.Object.Destroy (gameObject);
		}

		_cache.Clear ();
	}

	public bool CacheContainsObjWithName (string objName)
	{
		return _cache.ContainsKey (objName);
	}

	public void RemoveCachedObject (GameObject toRemove)
	{
		// The lookup uses the object's name, so any object with the same name removes the cached
		// entry.
		if (_cache.ContainsKey (toRemove.name)) {
			UnityEngine.Object.Destroy (_cache [toRemove.name]);	
			_cache.Remove (toRemove.name);
		} else {
			Debug.LogWarning ("[GameObjectRenderer] Trying to remove an object (" + toRemove.name + ") that has not yet been cached");
		}
	}

	private void CacheObject (GameObject toCache, string key = "")
	{
		// Without a key argument, the object's own name becomes the cache key. An existing key is
		// kept and only a warning is logged.
		string keyName = (key == string.Empty) ? toCache.name : key;
		if (!_cache.ContainsKey (keyName)) {
			_cache [keyName] = toCache;
		} else {
			Debug.LogWarning ("[GameObjectRenderer] Trying to add an object (" + keyName + ") that is already in the cache!");
		}
	}
		
	public static Bounds GetAggragateBounds (GameObject toFigureOut)
	{
		Renderer[] allRenderers = toFigureOut.GetComponentsInChildren<Renderer> (true);
		// Starts from the first renderer's bounds. With no renderers, it returns a zero-size box
		// centred on the object's position.
		Bounds bounds = (allRenderers.Length > 0) ? allRenderers [0].bounds : new Bounds (toFigureOut.transform.position, Vector3.zero);
		if (toFigureOut.GetComponent<Renderer> () != null) {
			bounds.Encapsulate (toFigureOut.GetComponent<Renderer> ().bounds);
		}
		// The true argument includes renderers on inactive children. Encapsulate only grows the
		// box, so repeating the first renderer changes nothing.
		foreach (var renderer in toFigureOut.GetComponentsInChildren<Renderer> (true)) {
			bounds.Encapsulate (renderer.bounds);
		}
		return bounds;
	}
	#endregion
}
