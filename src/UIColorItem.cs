/*
 * Derives from UIBaseItem unchanged, inheriting all its behavior and adding nothing.
 */
using UnityEngine;

public class UIColorItem : UIBaseItem
{

}
