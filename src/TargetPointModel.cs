/*
 * Snaps a drag from a start grid point toward an end point onto the nearest of the eight compass
 * directions, and returns an adjusted end point. GetTargetPoint measures the drag angle with Atan2
 * and picks the closest entry in ANGLE_ARRAY. It then recomputes one coordinate from the other
 * through the tangent of that angle.
 */
using System;
using UnityEngine;

public class TargetPointModel {

		public  TargetPointModel()
		{
		}
        //顺时针角度数组
        private	static readonly int [] ANGLE_ARRAY = new []{0, 45, 90 ,135 ,180 ,-180 ,-135 ,-90, -45 , 0};
		/// <summary>
		/// 给出终点返回果断点
		/// </summary>
		/// <param name="startPoint">起始点</param>
		/// <param name="endPoint">终止点</param>
		/// <returns>目标点</returns>
		public static Point GetTargetPoint(Point startPoint, Point endPoint)
		{
			int deltaX = endPoint.x - startPoint.x;
			int deltaY = endPoint.y - startPoint.y;
			double radian = Math.Atan2(deltaY, deltaX);
			double angle = radianToDegree(radian);
			// Angle differences here are at most 360, so the first table entry always replaces
			// this starting value.
			double minAngleDelta = int.MaxValue;
			int minDeltaIndex = 0;
			// 判断x或者y,按照一次项计算或者按照斜率g计算，方便计算

			bool isX =  Math.Abs(angle) <= 45|| Math.Abs(angle) >= 135;


            Debug.Log("isX:" + isX);
            // 方向指针
            for (int i = 0; i < ANGLE_ARRAY.Length; i++)
			{
				// 比较去最小角度
				double delta = Math.Abs(ANGLE_ARRAY[i] - angle);
				if (delta < minAngleDelta)
				{
					minAngleDelta = delta;
					minDeltaIndex = i;
				}
			}

			// Example: start (0,0) and end (5,3) give about 31 degrees, whose nearest entry is 45.
			// isX holds, so y becomes round(5 * tan 45) = 5 and the result is (5,5).
			Point targetPoint = new Point(endPoint);
			int angleDelta = Math.Abs(ANGLE_ARRAY[minDeltaIndex]);
            Debug.Log("angle:" + angleDelta);
            //计算对点默认返回x的差值，如果系数大于1，则计算y的差值
            if (angleDelta <= 45 || angleDelta >= 135)
			{
			    //判断按照哪个预期的值计算。
			    if (isX)
			    { //计算真实x方向的增加值
                    Debug.Log("value:" + (int) Math.Round(deltaX*Math.Tan(ANGLE_ARRAY[minDeltaIndex].ToRadians())));
                    targetPoint.y = startPoint.y + (int)Math.Round(deltaX * Math.Tan(ANGLE_ARRAY[minDeltaIndex].ToRadians()));
			    }
			    else
			    {
                    Debug.Log("value:" + (int)Math.Round(deltaY * Math.Tan(ANGLE_ARRAY[minDeltaIndex].ToRadians())));
                    targetPoint.x = startPoint.x + (int)Math.Round(deltaY * Math.Tan(ANGLE_ARRAY[minDeltaIndex].ToRadians()));
			    }
			}
			else
			{
				// 正好是90度则x轴相等，y=当前
				if (angleDelta != 90)
				{
					targetPoint.x = startPoint.x + (int)Math.Round(deltaY * Math.Tan(ANGLE_ARRAY[minDeltaIndex].ToRadians()));
				}
				else
				{
					// At plus or minus 90 degrees the tangent is unbounded, so the point is kept
					// on the start column and y stays as dragged.
					targetPoint.x = startPoint.x;
				}
			}
			return targetPoint;
		}

		private static double radianToDegree(double angle)
		{
			return angle * (180.0 / Math.PI);
		}
}
public static class NumericExtensions
{
    public static double ToRadians(this int val)
    {
        return (Math.PI / 180) * val;
    }
}
