// Small working replacement for the iTween library, as far as VehicleSelection calls it: MoveTo moves the
// target to the given "y" over "time" seconds of game time (linear; the ease and loop types are taken
// and not used). A new MoveTo on the same object replaces the running one.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInBack, easeOutBack }
	public enum LoopType { none }

	float fromY, toY, duration, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.fromY = target.transform.position.y;
		tween.toY = (float)args["y"];
		tween.duration = (float)args["time"];
		tween.elapsed = 0f;
	}

	void Update()
	{
		if (elapsed >= duration) return;
		elapsed += Time.deltaTime;
		Vector3 p = transform.position;
		p.y = elapsed >= duration ? toY : fromY + (toY - fromY) * elapsed / duration;
		transform.position = p;
	}
}
