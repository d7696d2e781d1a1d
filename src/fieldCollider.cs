/*
 * Holds one public integer field and defines no behaviour.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;

[Serializable]
public class fieldCollider : MonoBehaviour
{
    public int a;
}
