/*
 * Shows one level object at a time, lets the user drag or resize it, and saves screenshots. Open
 * activates an entry of levels and caches its components, position and widget size, so Open must
 * run before Close or either toggle. Close restores the cached position and size and turns off any
 * active mode. Drag and resize are mutually exclusive, and each toggle recolors its button.
 * CapturePicture runs TakeScreen, which hides switchoffObjects, saves a PNG to persistent data,
 * moves it to pathStart and shows a toast.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Awake, so with several instances the last one to wake is kept.
	/// </summary>
	public static GameManager Instance;

	public GameObject[] levels;
	public GameObject activeLevel;
	public int levelIndex;

	public AudioClip captureSound;
	public GameObject toastPrefab;

	public UI2DSprite dragButtonSprite;
	public UI2DSprite resizeButtonSprite;
	public string productName = "";
	public GameObject[] switchoffObjects;

	private Vector3 startPos;
	private Vector2 startSize; 
	private UIDragDropItem currentDragItem;
	private UIDragResize currentResizeItem;
	private UIWidget currentWidgetItem;
	private bool dragActive = false;
	private bool resizeActive = false;

	private bool isProcessing = false;

	private string pathStart;

	void Awake () 
	{
		Instance = this;	
		Init ();
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void Init()
	{
		Time.timeScale = 1f;
		// Creating the folder here gives the move in TakeScreen an existing target directory.
		pathStart = "/mnt/sdcard/Pictures";
		if (!System.IO.Directory.Exists (pathStart)) 
		{
			System.IO.Directory.CreateDirectory (pathStart);
		}
	}

	public void Open(int levelIndex)
	{
		this.levelIndex = levelIndex;
		Time.timeScale = 1f;

		// levelIndex must lie within levels, or this throws.
		activeLevel = levels[levelIndex];
		activeLevel.SetActive (true);
		currentDragItem = activeLevel.GetComponent<UIDragDropItem>();
		currentResizeItem = activeLevel.GetComponent<UIDragResize>();
		currentWidgetItem = activeLevel.GetComponent<UIWidget>();

		startPos = activeLevel.transform.localPosition;
		// Cached so Close can undo any size change made in resize mode.
		startSize.x = currentWidgetItem.width;
		startSize.y = currentWidgetItem.height;
	}

	public void Close()
	{
		ResetLevelImagePosition ();
		activeLevel.SetActive (false);
		activeLevel.GetComponent<UIWidget> ().width = (int)startSize.x;
		activeLevel.GetComponent<UIWidget> ().height = (int)startSize.y;

		if (dragActive) 
		{
			ToggleDrag ();
		}
		if (resizeActive) 
		{
			ToggleResize ();
		}

		dragButtonSprite.color = Color.white;
		resizeButtonSprite.color = Color.white;
	}

	private void SwitchOffObjects (bool active)
	{
		foreach (GameObject obj in switchoffObjects) 
		{
			obj.SetActive (active);
		}
	}

	public void ToggleDrag()
	{
		// Since both modes are never on at once, this inner ToggleResize sees dragActive false and
		// only switches resize off, so the calls cannot recurse back and forth.
		if (resizeActive) 
		{
			ToggleResize();
		}

		dragActive = !dragActive;
		currentDragItem.enabled = dragActive;

		dragButtonSprite.color = (dragActive)? Color.green : Color.white;
	}

	public void ToggleResize()
	{
		if (dragActive) 
		{
			ToggleDrag();
		}

		resizeActive = !resizeActive;

		if (resizeActive) 
		{
			// A null target leaves the resize component with no widget to act on.
			currentResizeItem.target = activeLevel.GetComponent<UIWidget>();
		} 
		else 
		{
			currentResizeItem.target = null;
		}

		resizeButtonSprite.color = (resizeActive)? Color.green : Color.white;
	}

	private void ResetLevelImagePosition()
	{
		activeLevel.transform.localPosition = startPos;
	}

	public void CapturePicture()
	{
		if (!isProcessing) 
		{
			// StartCoroutine runs TakeScreen up to its first yield at once, so isProcessing is
			// already true before a second tap.
			StartCoroutine (TakeScreen ());
		}
	}

	public IEnumerator TakeScreen()
	{
		SwitchOffObjects (false);
		AudioPlayerScript.Instance.PlaySound (captureSound);

		isProcessing = true;
		// Reading pixels after the frame has rendered captures the finished image without the
		// objects hidden above.
		yield return new WaitForEndOfFrame();

		Texture2D screenTexture = new Texture2D(Screen.width, Screen.height,TextureFormat.RGB24, true);
		screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();

		byte[] dataToSave = screenTexture.EncodeToPNG();
		// The PNG bytes are already encoded, so the texture can be freed.
		Destroy (screenTexture);
		// The name has millisecond resolution; two captures are at least a frame apart.
		string fileName = productName + "_"+ System.DateTime.Now.ToString("yyyy-MM-dd-HHmmssfff") + ".png";

		string path =Application.persistentDataPath;
		string writeDestination = path + "/" + fileName;

		System.IO.File.WriteAllBytes(writeDestination, dataToSave);

		string moveDestination = pathStart + "/" + fileName;

		if (System.IO.File.Exists (writeDestination))
		{
			// MOVE TO GALLERY FOLDER
			System.IO.File.Move(writeDestination, moveDestination);
		}

		MakeToast ("Capture image at " + moveDestination);

		isProcessing = false;

		SwitchOffObjects (true);
	}

	private void MakeToast(string message)
	{
		GameObject newToast = Instantiate (toastPrefab, toastPrefab.transform.position, Quaternion.identity) as GameObject;
		newToast.GetComponent<Toast> ().SetText (message);
	}
}
