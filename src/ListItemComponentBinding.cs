/*
 * Makes a list item the root for the bindings below it. Each child binding is initialised, and its
 * path becomes the item's path, a dot, then the child's original path, so one child template reads
 * a different entry for each item.
 */
using System;

public class ListItemComponentBinding : ComponentBinding<ListItemComponentBinding, string>
{
  protected override void Awake()
  {
    base.Awake();
    UpdateChildComponents();
  }

  protected override void OnValueChanged(string newValue)
  {
    // Not allowed to change value of list items.
  }

  protected override void OnRefreshComponent()
  {
    UpdateChildComponents();
  }

  private void UpdateChildComponents()
  {
    var componentBindings = this.transform.GetComponentsInChildren<ComponentBinding>();
    foreach (var binding in componentBindings)
    {
      // Prevent ourselves from updating.
      if (binding == this)
      {
        continue;
      }
      // Manually call awake on the child, ensuring that it builds its paths before us.
      binding.Init();
      // With an item path "players.0" and a child OriginalPath "name", the child is bound to
      // "players.0.name".
      String remappedKey = path + "." + binding.OriginalPath;
      binding.ContextPath = remappedKey;
    }
  }
}
