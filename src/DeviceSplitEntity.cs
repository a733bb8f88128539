/*
 * Serializable record of an entity name, a tooltip name, a list of names, a default position and
 * rotation, and an audio name.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DeviceSplitEntity
{
    public string deviceEntityName;
    public string deviceToolTipEntityName;
    public List<string> highEntityNameList;
    public Vector3 defaultPosition;
    public Vector3 defaultRotation;
    public string audioName;
}
