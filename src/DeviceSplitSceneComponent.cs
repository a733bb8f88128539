/*
 * Runs the take-apart sequence over deviceSplitEntityList in list order. SetDeviceSplit outlines a
 * part, shows its tooltip and plays its audio, then schedules a one-shot task for the clip's
 * length that hides part and tooltip and calls SetDeviceSplit for the next index, so the chain
 * runs to the last entry on its own. StopDeviceSplit cancels the pending task and undoes the
 * current step, and DeviceSplitInit restores every part's stored pose and shows it again.
 */
using System.Collections.Generic;
using Microsoft.MixedReality.Toolkit.Utilities;
using UnityEngine;
using VallezaFramework;

/// <summary>
/// Takes the valve apart one part a step: outlines the part, shows its tooltip and plays its
/// narration, then takes it off and goes on to the next.
/// </summary>
public class DeviceSplitSceneComponent : SceneComponent
{
    public List<DeviceSplitEntity> deviceSplitEntityList;

    /// <summary>
    /// The index of the step now running, which StopDeviceSplit undoes; before any step it is 0,
    /// the first entry.
    /// </summary>
    private int _step;

    public override void StartComponent()
    {
    }

    public override void EndComponent()
    {
    }

    public void InitHide()
    {
        foreach (DeviceSplitEntity entity in deviceSplitEntityList)
        {
            DisplayEntity(false, entity.deviceToolTipEntityName);
        }
    }

    public void DeviceSplitInit()
    {
        foreach (DeviceSplitEntity entity in deviceSplitEntityList)
        {
            Transform part = GetEntity<Transform>(entity.deviceEntityName);
            part.localPosition = entity.defaultPosition;
            part.localEulerAngles = entity.defaultRotation;
            DisplayEntity(true, entity.deviceEntityName);
        }
    }

    public void SetDeviceSplit(int step)
    {
        _step = step;
        DeviceSplitEntity entity = deviceSplitEntityList[step];
        SetHighlight(entity, true);
        DisplayEntity(true, entity.deviceToolTipEntityName);
        AudioSource audioSource = GetEntity<AudioSource>(entity.audioName);
        audioSource.Play();
        // The fixed task name makes a new call replace any pending step, and it is the name
        // StopDeviceSplit deletes.
        AddTask("DeviceSplit", audioSource.clip.length, 1, null, null, () =>
        {
            SetHighlight(entity, false);
            DisplayEntity(false, new string[] { entity.deviceEntityName, entity.deviceToolTipEntityName });
            // With the 13 parts ValveScene builds, the step at index 12 ends the chain with no
            // further call.
            if (step + 1 < deviceSplitEntityList.Count)
            {
                SetDeviceSplit(step + 1);
            }
        });
    }

    public void StopDeviceSplit()
    {
        DeleteTask("DeviceSplit");
        DeviceSplitEntity entity = deviceSplitEntityList[_step];
        GetEntity<AudioSource>(entity.audioName).Stop();
        SetHighlight(entity, false);
        DisplayEntity(false, entity.deviceToolTipEntityName);
    }

    private void SetHighlight(DeviceSplitEntity entity, bool highlight)
    {
        foreach (string entityName in entity.highEntityNameList)
        {
            GetEntity<MeshOutline>(entityName).enabled = highlight;
        }
    }
}
