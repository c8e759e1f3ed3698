// Stand-in for 2D Toolkit (tk2d): sprites keep their sprite id, each sprite name gets its own id,
// an animator remembers the clip it plays; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
	public int spriteId;

	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }

	public int GetSpriteIdByName(string name)
	{
		if (!ids.TryGetValue(name, out int id)) ids[name] = id = 1000 + ids.Count;
		return id;
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string playing;
	public void Play() { playing = playing ?? "default"; }
	public void Play(string name) { playing = name; }
	public void Stop() { playing = null; }
}

public class tk2dCameraResolutionOverride
{
	public enum AutoScaleMode { FitHeight = 3 }
	public AutoScaleMode autoScaleMode;
}

public class tk2dCamera : MonoBehaviour
{
	readonly tk2dCameraResolutionOverride resolutionOverride = new tk2dCameraResolutionOverride();
	public tk2dCameraResolutionOverride CurrentResolutionOverride => resolutionOverride;
	public Camera ScreenCamera => GetComponent<Camera>();
}
