/*
 * Adds nothing to UIBaseItem, so it keeps the baseItem uiType and inherited behavior.
 */
using UnityEngine;

public class UIImage : UIBaseItem
{

}
