/*
 * Captures a Transform's world position, Euler angles and lossy scale as plain doubles rounded to
 * two decimals, and converts them back to Vector3. The parameterless constructors leave each field
 * null or zero.
 */
using System;
using LitJson;
using UnityEngine;

namespace Other.Levels
{

    public class BaseData
    {
        public TransVector3 pos;
        public TransVector3 angle;
        public TransVector3 scale;

        public BaseData(Transform trans)
        {
            pos = new TransVector3(trans.position);
            angle = new TransVector3(trans.eulerAngles);
            scale = new TransVector3(trans.lossyScale);
        }

        public BaseData()
        {
            
        }
        
        public class TransVector3
        {
            public double x;
            public double y;
            public double z;

            public TransVector3(Vector3 vector3)
            {
                // Rounding keeps two decimals, so 3.14159 becomes 3.14, and ToVector3 cannot
                // recover the dropped digits.
                x = Math.Round(vector3.x, 2);
                y = Math.Round(vector3.y, 2);
                z = Math.Round(vector3.z, 2);
            }

            public Vector3 ToVector3()
            {
                return new Vector3((float)x, (float)y, (float)z);
            }

            public TransVector3()
            {
                
            }
        }
    }
}
