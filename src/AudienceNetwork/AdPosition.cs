using System;
using UnityEngine;

namespace AudienceNetwork
{
    /// <summary>
    /// Enum for available banner ad positions.
    /// </summary>
    public enum AdPosition { CUSTOM = 0, TOP = 1, BOTTOM = 2 }
}
