using UnityEngine;

public class Lerp_Behaviour : MonoBehaviour {

	[Header ("Move Object Onto Surfaces")]
	public Vector2 edgeValue;

	public bool _isLerping;
	private Vector3 _startPosition;
	private Vector3 _endPosition;
	private float _timeStartedLerping;
	private float targetSpeed = -9.81f;

	public float timeTakenDuringLerp = 3;
	public float overSurfaceEdge = 0;

	public ENV_SurfaceEdge.Side surfaceEdgeSide;

    [Header ("Reference to Surface Edge Collider Gameobject")]
    public GameObject GOonSurfaceEdgeCollider;

	private bool justBeenChilded = false;

    void Awake()
    {
        GOonSurfaceEdgeCollider = null;
    }

    void FixedUpdate() 
	{
		if ( _isLerping )
		{
			 // Work out how far along we are in the lerp by seeing how far in seconds we are from when we started, 
             // then divide the result in seconds by the total time we want the lerp to take. 
			float timeSinceStarted = Time.time - _timeStartedLerping;
			float percentageComplete = timeTakenDuringLerp > 0f ? timeSinceStarted / timeTakenDuringLerp : 1f; // no height to cover: done at once

            transform.position = Vector3.Lerp ( _startPosition, _endPosition, percentageComplete );

            if ( percentageComplete >= 1.0f ) // it has finished so stop lerping
            { 
                _isLerping = false;
            }
            
        }
	}

	private void OnTriggerEnter2D (Collider2D otherCollider) 
	{
	}

	private void OnTriggerExit2D (Collider2D otherCollider) 
	{
	}

    void OnTouchEnded ()
	{
        if (GOonSurfaceEdgeCollider != null && overSurfaceEdge > 0 && nothingInTheWay() )
		{	
			edgeValue = GOonSurfaceEdgeCollider.GetComponent<ENV_SurfaceEdge>().edgePosition;			
			StartLerping();
		}

		justBeenChilded = false;
	}

    void ChildPropToPaw()
    {
		justBeenChilded = true;
	}

	bool nothingInTheWay()
	{
		return true;
	}
	private void StartLerping ()
	{
		_isLerping = true;
		_timeStartedLerping = Time.time;
		_startPosition = transform.position;
		
		if (surfaceEdgeSide == ENV_SurfaceEdge.Side.Left)
			{
			_endPosition = new Vector3(edgeValue.x + gameObject.GetComponent<Collider2D>().bounds.extents.x, edgeValue.y, -3f);
		}
        else if (surfaceEdgeSide == ENV_SurfaceEdge.Side.Right)
        {
            _endPosition = new Vector3(edgeValue.x - gameObject.GetComponent<Collider2D>().bounds.extents.x, edgeValue.y, -3f);
        }

        CalculateTheLerpSpeed();
	}
	
	void CalculateTheLerpSpeed()
	{
		Vector3 positionalDistance = _endPosition - _startPosition;
		timeTakenDuringLerp = Mathf.Abs (positionalDistance.y / targetSpeed);
	}
	
}
