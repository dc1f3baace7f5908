/*
 * Scene-wide holder of icon sprites looked up by a 1-based type number.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameResource : MonoBehaviour
{

    private static GameResource _instance;

    public List<Sprite> m_icon = new List<Sprite>();

    public static GameResource Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    public Sprite GetSprite(int type)
    {
        // Type 1 maps to index 0 and wraps, e.g. with 3 icons type 4 gives index 0; an empty list
        // throws on the modulo and type 0 gives index -1.
        return m_icon[(type - 1) % m_icon.Count];
    }
}
