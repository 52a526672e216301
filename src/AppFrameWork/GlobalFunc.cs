/*
 * Declares GlobalFunc, an empty class with no members or behaviour.
 */
using UnityEngine;

namespace AppFrameWork
{
public class GlobalFunc
{
}
}
