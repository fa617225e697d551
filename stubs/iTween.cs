// Stand-in for the iTween library: a tween runs as a component on its object, so an inactive object
// gets nothing. MoveTo moves the object; ValueTo sends onupdate the value each frame, then oncomplete.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool move;
	Vector3 start, end;
	float from, to, time, elapsed;
	string onupdate, oncomplete;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		var tween = target.AddComponent<iTween>();
		tween.move = true;
		tween.start = target.transform.position;
		tween.end = position;
		tween.time = time;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.from = Convert.ToSingle(args["from"]);
		tween.to = Convert.ToSingle(args["to"]);
		tween.time = Convert.ToSingle(args["time"]);
		tween.onupdate = (string)args["onupdate"];
		tween.oncomplete = (string)args["oncomplete"];
	}

	void Update()
	{
		elapsed = Math.Min(elapsed + Time.deltaTime, time);
		float done = time > 0 ? elapsed / time : 1;
		if (move)
			transform.position = Vector3.Lerp(start, end, done);
		else if (onupdate != null)
			gameObject.SendMessage(onupdate, from + (to - from) * done);
		if (done < 1)
			return;
		gameObject.components.Remove(this);
		if (oncomplete != null)
			gameObject.SendMessage(oncomplete);
	}
}
