/*
 * Keeps at most one bat group alive. After SpawnEvery seconds with none present, it spawns a
 * randomly scaled group at the left edge, tweens it across at the same height and destroys it when
 * the trip ends.
 */
using UnityEngine;

public class DragonsLairBatManager : MonoBehaviour {

	public string batPrefab = "Prefabs/BatsPrefab";

	public float SpawnEvery = 3.0f;
	public float travelDuration = 6.0f;

	private GameObject currentbats;

	private float t;

	public void Update()
	{
		if(currentbats == null)
		{
			// This only counts while no group exists, so the wait starts after the previous group
			// is destroyed.
			t += Time.deltaTime / SpawnEvery;
			
			if(t >= 1.0f)
			{
				t = 0.0f;
				
				currentbats = GameObject.Instantiate(Resources.Load(batPrefab)) as GameObject;
				currentbats.transform.parent = this.transform;

				float newScale = Random.Range(0.25f, 1.0f);
				currentbats.transform.localScale = new Vector3(newScale, newScale, newScale);

				Vector3 newPos = new Vector3(-1600.0f, Random.Range(375.0f, -375.0f), 0.0f);
				currentbats.transform.localPosition = newPos;

				TweenPosition tp = currentbats.AddComponent<TweenPosition>();
				tp.duration = travelDuration;
				tp.from = newPos;
				tp.to = new Vector3(1600.0f, newPos.y, 0.0f);

				Destroy(currentbats, travelDuration);
			}
		}
	}
}
