/*
 * Adds no behaviour: every collision rule comes unchanged from LogicCollision.
 */
using UnityEngine;

public class KnightLogicCollision : LogicCollision
{
}
