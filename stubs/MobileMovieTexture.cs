// Stand-in for the MobileMovieTexture video plug-in, which no registry serves: it decodes nothing,
// it only plays for the length in seconds that the host sets, then stops and tells onFinished.
using UnityEngine;

public class MobileMovieTexture : MonoBehaviour
{
	public delegate void OnFinished(MobileMovieTexture sender);
	public OnFinished onFinished;
	public float length;
	float position;

	public bool isPlaying { get; private set; }

	public void Play()
	{
		position = 0;
		isPlaying = true;
	}

	public void Stop()
	{
		isPlaying = false;
	}

	void Update()
	{
		if (!isPlaying)
			return;
		position += Time.deltaTime;
		if (position >= length) {
			Stop();
			if (onFinished != null)
				onFinished(this);
		}
	}
}
