/*
 * A TrackableController that adds nothing to its base class.
 */
using UnityEngine;

public class Controller4 : TrackableController
{
}
