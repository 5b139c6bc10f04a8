/*
 * Cycles the mesh through MaterialList, moving to the next entry after changeTime counted Update
 * calls and wrapping back to the first. It counts frames, not seconds, and pauses while
 * PlayerControl's stopBool is set. Enabling the object restarts at the first material.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class ChangeColor : MonoBehaviour
{
    [Header("材质球")]
    public List<Material> MaterialList;

    [Header("网格")]
    public MeshRenderer mesh;

    [Header("改变")]
    public bool changeBool = true;
    [Header("频率")]
    public int changeTime = 30;

    private int goTime;
    private int index;
    void OnEnable()
    {
        goTime = 0;
        index = 0;
    }
    void Update()
    {
        if (!PlayerControl.instance.stopBool)
        {
            ChangeIng();
        }
    }
    void ChangeIng()
    {
        if (changeBool)
        {
            goTime++;
            if (goTime >= changeTime)
            {
                goTime = 0;
                index++;
                if(index>= MaterialList.Count)
                {
                    index = 0;
                }
            }
            // Assigns the material on every counted frame, not only when it changes, so
            // MaterialList must not be empty.
            mesh.material = MaterialList[index];
        }
    }
}
