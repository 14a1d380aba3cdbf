/*
 * Builds a quadratic Bezier arc from a start point to a target point that rises above their
 * midpoint, and can lay a row of preview spheres along it. Each end comes from a transform when
 * one is set, otherwise from the stored vector. Update rebuilds the curve when either end moves
 * and, while preview is on, repositions the spheres only after the target changes. Hidden spheres
 * are parked far away at -9999 on every axis.
 */
using UnityEngine;

public class SplineMove : MonoBehaviour
{
	public Transform start;
	public Vector3 startPos;
	public Transform target;
	public Vector3 targetPos;

	public int SpheresCount;

	Vector3 targetLastPosition;
	Vector3 center;
	
	public Bezier3 curve;
	
	float timer;
	bool isPreviewEnabled;
	
	public GameObject spherePrefab;
	public bool displayPreview;
	GameObject[] spheres;
	
	void Start()
	{
		// From build index 5 on, the preview uses 40 spheres whatever the inspector says.
		if(Application.loadedLevel >= 5)
		{
			SpheresCount = 40;
		}
		if(start != null)
		{
			startPos = start.position;
		}
		else if(startPos == Vector3.zero)
		{
			startPos = transform.position;
		}
		
		if(target != null)
		{
			targetPos = target.position;
		}
		
		changeBezier();
		// displayPreview creates the spheres but leaves the preview off; ShowPreview is what
		// switches it on.
		if(!displayPreview)
		{
			isPreviewEnabled = false;
		}
		else
		{
			spheres = new GameObject[SpheresCount];
			for(int i=0;i<SpheresCount;i++)
			{
				spheres[i] = (GameObject)Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity);
			}
		}
		
		if(target != null)
		{
			targetLastPosition = target.position;
		}
		else
		{
			targetLastPosition = targetPos;
		}
	}
	
	void Update()
	{
		if(target != null)
		{
			targetPos = target.position;
		}
		if(start != null && start.position != startPos)
		{
			startPos = start.position;
			changeBezier();
		}
		// targetLastPosition is only refreshed while the preview is on, so with it off the curve
		// is rebuilt on every frame once the target has moved.
		if(targetPos != targetLastPosition)
		{
			changeBezier();
		}
		if(isPreviewEnabled)
		{
			// A start move alone rebuilds the curve but leaves the spheres where they were.
			if(targetPos != targetLastPosition)
			{
				for(int i=0;i<spheres.Length;i++)
				{
					// t runs 0 to just under 1, e.g. 40 spheres give steps of 0.025.
					spheres[i].transform.position = curve.GetPoint((float)i/spheres.Length);
				}
			}
			if(target != null)
			{
				targetLastPosition = target.position;
			}
			else
			{
				targetLastPosition = targetPos;
			}
		}
	}
	
	void changeBezier()
	{
		Vector3 startToTarget = targetPos-startPos;
		Vector3 midpoint = Vector3.MoveTowards(startPos, targetPos, startToTarget.magnitude/2);
		// The control point sits above the midpoint by half the distance: start (0,0,0) and target
		// (4,0,0) give center (2,2,0), and the curve peaks at y = 1 at t = 0.5.
		center = midpoint + Vector3.up * startToTarget.magnitude/2;
		curve = new Bezier3(startPos, center, targetPos);
	}
	
	public void ShowPreview()
	{
		if(spheres == null)
		{
			spheres = new GameObject[SpheresCount];
			for(int i=0;i<SpheresCount;i++)
			{
				spheres[i] = (GameObject)Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity);
			}
		}
		isPreviewEnabled = true;
		// Passes for a target move, so the next Update places the spheres even if the target
		// stays still.
		targetLastPosition = new Vector3(-9999, -9999, -9999);
	}
	
	public void HidePreview()
	{
		isPreviewEnabled = false;
		// No spheres exist before ShowPreview, or a Start with displayPreview, makes them.
		if(spheres == null)
		{
			return;
		}
		for(int i=0;i<spheres.Length;i++)
		{
			spheres[i].transform.position = new Vector3(-9999, -9999, -9999);
		}
	}
}



/// <summary>
/// Quadratic Bezier curve with end points a and c and control point b.
/// </summary>
public class Bezier3 
{
	public Vector3 a;
	public Vector3 b;
	public Vector3 c;
	
	public Bezier3 (Vector3 a, Vector3 b, Vector3 c)
	{
		this.a = a;
		this.b = b;
		this.c = c;
	}
	
	public virtual Vector3 GetPoint (float t)
	{
		
		// The weights (1-t)^2, 2t(1-t) and t^2 sum to 1, so t = 0 gives a, t = 1 gives c, and t =
		// 0.5 gives 0.25a + 0.5b + 0.25c.
		float omt = 1f - t;
		float omt2 = omt * omt;
		float twoTOmt = 2f * t * omt;
		float tSquared = t * t;
		return new Vector3 
			(
				a.x * omt2 + 
				b.x  * twoTOmt + 
				c.x * tSquared,
				a.y * omt2  + 
				b.y * twoTOmt + 
				c.y * tSquared,
				a.z * omt2  +
				b.z * twoTOmt  + 
				c.z * tSquared
				);
	}
}
