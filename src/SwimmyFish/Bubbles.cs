/*
 * Spawns rising bubble sprites as children of this object: one at startup, then one after each
 * random wait of 1.5 to 3 seconds. Each frame every bubble moves up a fixed step, and the oldest
 * is destroyed once it is above 500. Outside code can shift all bubbles sideways to follow
 * scrolling.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SwimmyFish
{
	public class Bubbles : MonoBehaviour 
	{
		public GameObject m_bubblePrefab;

		const float MIN_BUBBLE_DELAY = 1.5f;
		const float MAX_BUBBLE_DELAY = 3f;
		const float BUBBLE_FLOAT_RATE = 1.5f;

		List<GameObject> m_bubbles;
		float m_timer;
		float m_bubbleDelay;

		void Awake () 
		{
			m_bubbles = new List<GameObject>();
			CreateNewBubble();
			m_timer = 0f;
			m_bubbleDelay = Random.Range(MIN_BUBBLE_DELAY, MAX_BUBBLE_DELAY);
		}
		
		// Use this for initialization
		void Start () 
		{
			
		}
		
		// Update is called once per frame
		void Update () 
		{
			// The rise is a fixed step per frame, not scaled by Time.deltaTime, so the speed
			// follows the frame rate.
			for(int i=0; i<m_bubbles.Count; i++)
			{
				m_bubbles[i].transform.localPosition = new Vector2(m_bubbles[i].transform.localPosition.x, m_bubbles[i].transform.localPosition.y + BUBBLE_FLOAT_RATE);
			}
			m_timer += Time.deltaTime;
			if(m_timer > m_bubbleDelay)
			{
				CreateNewBubble();
				m_timer = 0f;
				m_bubbleDelay = Random.Range(MIN_BUBBLE_DELAY, MAX_BUBBLE_DELAY);
			}
			// Bubbles spawn at the same height and rise equally, so the first is always the
			// highest; checking only it removes at most one bubble per frame.
			if(m_bubbles[0].transform.localPosition.y > 500f)
			{
				GameObject oldBubble = m_bubbles[0];
				oldBubble.SetActive(false);
				m_bubbles.RemoveAt(0);
				Destroy(oldBubble);
			}
		}

		public void UpdateBubbleXOffset(float xAdjust)
		{
			for(int i=0; i<m_bubbles.Count; i++)
			{
				m_bubbles[i].transform.localPosition = new Vector2(m_bubbles[i].transform.localPosition.x + xAdjust, m_bubbles[i].transform.localPosition.y);
			}
		}


		// creates a bubble, attaches it to self, and initializes it's localPosition
		void CreateNewBubble()
		{
			GameObject newBubble = (GameObject)Instantiate(m_bubblePrefab);
			newBubble.transform.parent = this.transform;
			newBubble.transform.localPosition = new Vector2(Random.Range(-350f, 350f), -520f);
			newBubble.transform.localScale = Vector3.one;
			m_bubbles.Add(newBubble);
		}


	}
}
