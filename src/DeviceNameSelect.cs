using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The device name list: gives each row its name and keeps exactly one row selected.
/// </summary>
public class DeviceNameSelect : MonoBehaviour
{
    public List<string> deviceNameList;

    private DeviceNameSelectItem[] _items;

    private void Start()
    {
        _items = GetComponentsInChildren<DeviceNameSelectItem>(true);
        for (int i = 0; i < _items.Length; i++)
        {
            _items[i].InitData(i, deviceNameList[i]);
        }
    }

    public void OnSelect(int index)
    {
        for (int i = 0; i < _items.Length; i++)
        {
            if (i == index)
            {
                _items[i].OnSelect();
            }
            else
            {
                _items[i].OnUnSelect();
            }
        }
    }
}
