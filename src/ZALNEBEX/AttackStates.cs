/*
 * Holds a state name, a float divider, and body and weapon collider lists for one state,
 * serializable so Unity can show and save it.
 */
using UnityEngine;
using System.Collections.Generic;
using ZALNEBEX;
using System;


namespace ZALNEBEX{

[Serializable]
public class AttackStates{

    [SerializeField]
    public string stateName;
    [SerializeField]
    public float delayDivider;
    [SerializeField]
    public List<Collider> bod = new List<Collider>();
    [SerializeField]
    public List<Collider> wep = new List<Collider>();
}
}
