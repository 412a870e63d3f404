using System;
using System.Collections.Generic;
using UnityEngine;

public static class UtilityFunctions
{
	/// <summary>
	/// Gives fallback where s is null or names no value of T.
	/// </summary>
	public static T StringToEnum<T>(string s, T fallback) where T : struct
	{
		T result;
		if (s == null || !Enum.TryParse(s, out result)) return fallback;
		return result;
	}

	public static T GetRandomEntryFromList<T>(IList<T> list)
	{
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	/// <summary>
	/// The uniform Catmull-Rom segment from p1 (t = 0) to p2 (t = 1).
	/// </summary>
	public static Vector3 InterpolateFromCatmullRomSpline(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
	{
		return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t) + (3f * p1 - p0 - 3f * p2 + p3) * (t * t * t));
	}

	/// <summary>
	/// The derivative of InterpolateFromCatmullRomSpline by t.
	/// </summary>
	public static Vector3 CatmullRomTangent(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
	{
		return 0.5f * ((p2 - p0) + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (2f * t) + (3f * p1 - p0 - 3f * p2 + p3) * (3f * t * t));
	}

	/// <summary>
	/// Renders the camera into a size-by-size texture and reads it back; the camera's target and the
	/// active render texture are restored.
	/// </summary>
	public static Texture2D TakeSnapshot(Camera camera, int size, RenderTextureFormat format)
	{
		RenderTexture renderTexture = new RenderTexture(size, size, 24, format);
		RenderTexture previousTarget = camera.targetTexture;
		RenderTexture previousActive = RenderTexture.active;

		camera.targetTexture = renderTexture;
		camera.Render();
		RenderTexture.active = renderTexture;
		Texture2D snapshot = new Texture2D(size, size);
		snapshot.ReadPixels(new Rect(0, 0, size, size), 0, 0);
		snapshot.Apply();

		camera.targetTexture = previousTarget;
		RenderTexture.active = previousActive;
		UnityEngine.Object.Destroy(renderTexture);
		return snapshot;
	}
}
