// The start. Unity hosts the game: this does Unity's part for the main scene, which holds one
// object, "GameManager" (tag GameController), then plays two seconds of frames. The game boots and
// enters the login mode; the prefabs are engine scenes and are not written, so the run goes as far
// as the first panel it would open, and the log says which one.
using UnityEngine;

static class Program
{
	static void Main()
	{
		GameObject manager = new GameObject("GameManager");
		manager.tag = "GameController";
		manager.AddComponent<GameManager>();
		EngineLoop.Run(120);
		Debug.Log("frames played: " + Time.frameCount);
	}
}
