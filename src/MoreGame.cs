/*
 * Fetches a list of promoted ad entries by POSTing AppID to RequestUrl, then rotates through them.
 * Start hides the button and sends the request. The response callback fills parallel image and
 * link arrays, sets the rotation interval and enables rotation. From then on, Update loads the
 * next image every intervalTime seconds, wrapping to the first, and about every
 * ANIMTAION_CHANGE_TIME seconds plays one of two animator states at random. OnSkipUrl opens the
 * link that belongs to the image currently shown.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;
using EasyMobile;
using UnityEngine.UI;
using EasyMobile.MiniJSON;

public class MoreGame: MonoBehaviour
{
	public Image AdImage;
	public Button AdButton;
	public string AppID;
	public string RequestUrl;

	public Animator MoreGameAnimator;
	public float ANIMTAION_CHANGE_TIME = 20.0f;

	private float intervalTime;
	private float curTime = 0;
	private bool isStartChangeTexture = false;

	private string[] spriteUrlArr;
	private string[] skipUrlArr;

	private string curSkipUrl ;


	private int curIndex = 0;
	
	private float curAnimtionTime = 0;
	void Start () 
	{

		hideAdButton();
		init ();
	}

	void Update ()
	{
		if (isStartChangeTexture) {
			// curTime starts above intervalTime, so the first image loads on the first frame after
			// the response.
			if (curTime > intervalTime) {
				// With 3 entries, curIndex reaches 3 after the third image and wraps back to 0.
				if (curIndex > spriteUrlArr.Length - 1) {
					curIndex = 0;
				}

				AsyncImageDownload.Instance.SetAsyncImage (spriteUrlArr [curIndex], AdImage);
				showAdButton ();


				// curIndex is advanced only after this, so the link always matches the image just
				// loaded.
				curSkipUrl = skipUrlArr [curIndex].ToString ();
				curTime = 0;
				curIndex++;

			}

			curTime += Time.deltaTime;

			if (curAnimtionTime > ANIMTAION_CHANGE_TIME) {

				float animationType = UnityEngine.Random.Range(0f, 1f);

				// Each state has about an even chance.
				if(animationType > 0.5)
				{
					MoreGameAnimator.Play("donghua_1");

				}
				else
				{
					MoreGameAnimator.Play("donghua_2");
				}

				curAnimtionTime = 0;
			}
			curAnimtionTime += Time.deltaTime;
		}
	}

	void init () 
	{
		initMoreGameInfo ();
	}

	public void initMoreGameInfo()
	{

		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict.Add("appid", AppID);

		HttpHelper.Request(RequestUrl, MethodTypeInfo.POST, dict,
		                   (object obj) => {
			
			string str = obj.ToString();
			// dict now holds the parsed response, not the request body.
			dict = Json.Deserialize(str) as Dictionary<string, object>;
			Debug.Log(obj.ToString());

			if (!dict.ContainsKey("ads")) {
				return;
			}
			// An empty or missing ad list leaves rotation off and the button hidden.
			if (((List<object>)dict["ads"]).Count <= 0) {
				return;
			}
			if (!dict.ContainsKey("time")) {
				return;
			}

			spriteUrlArr = new string[((List<object>)dict["ads"]).Count];
			skipUrlArr = new string[((List<object>)dict["ads"]).Count];
			// The "time" value must arrive as a string, because it is cast to string before
			// parsing.
			intervalTime = float.Parse((string)dict["time"]);
			curTime = intervalTime + 1;

			string serializeDict = Json.Serialize(dict);
			int index = 0;
			foreach(object item in (List<object>)dict["ads"])
			{
				object url = null;
				// An entry without "image" leaves a null URL in that slot.
				if (((Dictionary<string, object>)item).TryGetValue("image", out url))
				{
					spriteUrlArr[index] = url.ToString();
				}

				Debug.Log(spriteUrlArr[index]);

				url = null;
				if (((Dictionary<string, object>)item).TryGetValue("ads", out url))
				{
					skipUrlArr[index] = url.ToString();
				}

				++index;
			}



			Debug.Log("serialized: " + serializeDict);


			// Set last, so Update reads the arrays only after they are filled.
			isStartChangeTexture = true;


		},ResponseTypeInfo.TEXT);

	}

	void showAdButton()
	{
		AdButton.gameObject.SetActive(true);
	}

	void hideAdButton()
	{
		AdButton.gameObject.SetActive(false);
	}


	public void OnSkipUrl()
	{
		Application.OpenURL(curSkipUrl);
	}
}
