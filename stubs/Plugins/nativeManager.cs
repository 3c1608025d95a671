// Stand-in for the native billing and share bridge, a plug-in on the device that is not rebuilt.
// It sits on the object "nativeManager" that the host creates. No purchase is ever paid here:
// "buyItem" answers the buyer (the open script with BuyRuby_Failed) as the store answers a purchase
// that fails; a paid purchase (BuyRuby_Complete) comes only from the host. "shared" takes the file
// to share and logs its name.
using System.Collections.Generic;
using UnityEngine;

public class nativeManager : MonoBehaviour
{
	void buyItem(int index)
	{
		Debug.Log("nativeManager.buyItem " + index + ": not paid");
		List<GameObject> buyers = EngineLoop.Snapshot().FindAll(go => go.activeInHierarchy
			&& go.m_components.Exists(c => c is MonoBehaviour && Messenger.Methods(c.GetType(), "BuyRuby_Failed").Length > 0));
		foreach (GameObject go in buyers) go.SendMessage("BuyRuby_Failed");
	}

	void shared(string file)
	{
		Debug.Log("nativeManager.shared " + file);
	}
}
