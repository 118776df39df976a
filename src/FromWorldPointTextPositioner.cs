/*
 * Places floating text over a fixed world point, centred horizontally and drifting up the screen
 * until its lifetime runs out.
 */
using UnityEngine;

public class FromWorldPointTextPositioner : IFloatingTextPositioner
{
	private readonly Camera _camera;
	private readonly Vector3 _worldPosition;
	private readonly float _speed;
	private float _timeToLive;
	private float _yOffset;

	public FromWorldPointTextPositioner(Camera camera, Vector3 worldPosition, float timeToLive, float speed)
	{
		_camera = camera;
		_worldPosition = worldPosition;
		_timeToLive = timeToLive;
		_speed = speed;
	}

	public bool GetPosition(ref Vector2 position, GUIContent content, Vector2 size)
	{
		// Returning false once the time runs out tells the caller to stop showing the text.
		_timeToLive -= Time.deltaTime;
		
		if (_timeToLive <= 0f)
			return false;

		Vector3 screenPosition = _camera.WorldToScreenPoint(_worldPosition);
		position.x = screenPosition.x - size.x / 2;
		// Screen y is flipped for top-left GUI coordinates. The growing offset moves the text up:
		// a speed of 60 adds about 120 pixels over a 2 second life.
		position.y = Screen.height - screenPosition.y - _yOffset;
		_yOffset += Time.deltaTime * _speed;

		return true;
	}
}
