/*
 * Vector2 helpers for rotation and angles measured in degrees.
 */
using UnityEngine;

public static class Vector2Extension 
{     
    public static Vector2 Rotate( this Vector2 v, float degrees ) 
	{         
        float sin = Mathf.Sin( degrees * Mathf.Deg2Rad );         
        float cos = Mathf.Cos( degrees * Mathf.Deg2Rad );          
        float tx = v.x;         
        float ty = v.y;         

        // Rotates counterclockwise: (1, 0) rotated by 90 gives roughly (0, 1).
        return new Vector2( cos * tx - sin * ty, sin * tx + cos * ty);     
    } 

    public static float Angle(this Vector2 v) 
	{         
        return Vector2.Angle( Vector2.right, v );     
    }  
        
    public static float SignedAngle( Vector2 v1, Vector2 v2 ) 
	{         
        // The sign comes from the 2D cross product and is positive when v2 lies counterclockwise
        // of v1. Mathf.Sign(0) is 1, so parallel vectors get a positive angle.
        return Vector2.Angle( v1, v2 ) * Mathf.Sign( v1.x * v2.y - v1.y * v2.x );     
    } 
}
