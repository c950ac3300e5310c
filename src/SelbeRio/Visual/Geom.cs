/*
 * Static geometry helpers. One pushes a 2D rigidbody toward a target with a force of fixed size.
 * Others wrap an angle into the 0–360 range and return the midpoint of two points.
 */
using UnityEngine;
using System;
using SelbeRio.GameUtil;

namespace SelbeRio.Visual
{
    public class Geom
    {

        public static int _rows;
        public static int _cols;
        public static float _size;
        public static GameObject _gridTemplate;

        public static void launchObj(GameObject objToLaunch, Vector3 launchPoint, Vector3 target, float velocity)
        {
            // The GameObject overload requires a Rigidbody2D and throws otherwise, then hands off
            // to the rigidbody overload.
            if (objToLaunch.GetComponent<Rigidbody2D>() == null)
                throw new Exception("You can only launch an object with rigidbody2D!");

            launchObj(objToLaunch.GetComponent<Rigidbody2D>(), launchPoint, target, velocity);
        }

        public static void launchObj(Rigidbody2D objToLaunch, Vector3 launchPoint, Vector3 target, float velocity)
        {
            // Only x and y are used. For example, launch (0,0), target (3,4) and velocity 10 give
            // direction (0.6,0.8) and force (6,8). Equal points normalize to zero, so no force is
            // added.
            Vector2 forceToAdd = new Vector2(target.x, target.y);
            forceToAdd -= new Vector2(launchPoint.x, launchPoint.y);
            forceToAdd.Normalize();
            forceToAdd = Vector2.Scale(forceToAdd, new Vector2(velocity, velocity));

            objToLaunch.AddForce(forceToAdd);
        }


        /// <summary>
        /// Adds or subtracts full turns until the angle lies in [0, 360). For example, -30 becomes
        /// 330 and 725 becomes 5.
        /// </summary>
        public static float normalRotation(float rot)
        {
            while (rot < 0) rot += 360;
            while (rot >= 360) rot -= 360;
            return rot;
        }
        
        public static Vector3 getMidPont(Vector3 p1,Vector3 p2){
		// Averages each axis separately, so (0,0,0) and (2,4,6) give (1,2,3).
		Vector3 mid=new Vector3((p1.x+p2.x)/2,(p1.y+p2.y)/2,(p1.z+p2.z)/2);
		return mid;
	       
    }



    }
}
