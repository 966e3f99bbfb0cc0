/*
 * Declares an internal delegate type for parameterless methods that return a string.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace ObveZa.MonoBehaviour.Profiler
{
    internal delegate String DrawScreen();
}
