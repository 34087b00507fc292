/*
 * Serializable pair of an origin string and an integer ID.
 */
using UnityEngine;
using ZALNEBEX;
using System;

namespace ZALNEBEX{
[Serializable]
public class DeadStates {

    [SerializeField]
    public string attackOrigin;
    [SerializeField]
    public int ATK_ID;
}
}
