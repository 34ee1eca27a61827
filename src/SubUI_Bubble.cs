/*
 * Shows a speech bubble with a random line from BubbleParser.Infos, sized to the text, and fades
 * it by its vertical position. It counts down Exsits_time once it sits within one unit of
 * Bubble_Animation.Py_Max, then destroys itself, and Bubble.Count is raised in Start and lowered
 * in OnDestroy.
 */
using UnityEngine;
using System;
using static Config;
	
public class SubUI_Bubble : MonoBehaviour {

	UIWidget _UIWidget;
	public UILabel Content;
	float time;
	Bubble Bubble;

    SubUI_Bubble()
    {
        Bubble = new Bubble();
    }

	// Use this for initialization
	void Start ()
	{
		time = Bubble.Exsits_time;
		_UIWidget = this.transform.GetComponent<UIWidget>();
		_UIWidget.alpha = 0f;
		// The integer Random.Range excludes its upper bound, so the index runs from 0 to Count -
		// 1; a missing key leaves the bubble empty and uncounted.
		int index = UnityEngine.Random.Range(0, BubbleParser.Infos.Count);
		if (!BubbleParser.Infos.ContainsKey(index))
			return;
		Bubble.Content =  BubbleParser.Infos[index].Des;
		Bubble.Count++;
		Content.text = Bubble.Content;
		// Adds 15 units of padding to the printed text width.
		_UIWidget.width =(int) (Content.printedSize.x + 15);
	}

	// Update is called once per frame 
	void Update()
	{
		if (!Bubble.BubbleAnimation.IsShow(this.transform.localPosition.y) && time > 0)
		{
			if (Bubble_Animation.Py_Max - this.transform.localPosition.y < 1)
			{
				time -= Time.deltaTime;
				if (time <= 0)
				{
					Destroy(this.transform.gameObject);
				}

			}
			else
			{
				// Above the show phase the bubble fades as it rises, reaching alpha 0 at Py_Max.
				_UIWidget.alpha = 1 - this.transform.localPosition.y / Bubble_Animation.Py_Max;
				
			}
		}
		else if (Bubble.BubbleAnimation.IsShow(this.transform.localPosition.y))
		{
			// While showing, alpha rises with height and reaches 1 at Py_Sw.
			_UIWidget.alpha = this.transform.localPosition.y / Bubble_Animation.Py_Sw;
		}
	}
    
    void OnDestroy()
    {
        Bubble.Count--;
    }
}
