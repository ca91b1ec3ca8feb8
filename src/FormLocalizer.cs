#region using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

#endregion

/// <summary>
/// The form localization helper class.
/// </summary>
internal sealed class FormLocalizer
{
    #region Methods

    /// <summary>
    /// Localizes the given form using the given culture.  
    /// </summary>
    /// <remarks>
    /// This method assumes Form name matches resource file name.
    /// For consistent UI, it also localizes Menu separately and hence some menu properties will be translated twice.  
    /// </remarks>
    /// <param name="form">
    /// The form to be localized.
    /// </param>
    /// <param name="culture">
    /// The culture.
    /// </param>
    public static void ApplyFormResources(Form form, CultureInfo culture)
    {
        #region Code

        // Resource keys are "<field name>.Text" in the resources of the form's own type.
        // DeclaredOnly skips fields inherited from a base form.
        Type type = form.GetType();
        ResourceManager manager = new ResourceManager(type);
        FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        foreach (FieldInfo field in fields)
        {
            PropertyInfo fieldText = field.FieldType.GetProperty("Text");
            if (fieldText != null)
            {
                String resourceText = (String)manager.GetObject(String.Concat(field.Name, '.', fieldText.Name), culture);
                if (resourceText != null)
                {
                    object value = field.GetValue(form);
                    // MenuItem derives from Menu, so menu item fields take this branch too. The
                    // item gets its own text, and its sub-items get text from their own fields' keys.
                    if (value is Menu)
                    {
                        fieldText.SetValue(value, resourceText, null);
                        Menu menu = (Menu)field.GetValue(form);
                        foreach (MenuItem menuItem in menu.MenuItems)
                        {
                            foreach (FieldInfo menuItemField in fields)
                            {
                                if (menuItemField.FieldType == typeof(MenuItem))
                                {
                                    if (menuItemField.GetValue(form) == menuItem)
                                    {
                                        String menuText = (String)manager.GetObject(menuItemField.Name + ".Text", culture);
                                        menuItem.Text = menuText;
                                        // A menu item matches at most one field, so the search
                                        // stops at the first match.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Fields that hold no instance are skipped.
                        if (value != null)
                        {
                            fieldText.SetValue(value, resourceText, null);
                        }
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Localizes the specified control.
    /// </summary>
    /// <param name="control">The control.</param>
    /// <param name="toolTip">The tool tip.</param>
    /// <param name="resources">The resources.</param>
    private static void Localize(Control control, ToolTip toolTip, ComponentResourceManager resources)
    {
        #region Code

        // User controls and everything inside them are left untouched.
        if (control.GetType().IsSubclassOf(typeof(UserControl)))
        {
            return;
        }

        // Unnamed controls get no resources, but their children are still visited.
        if (!String.IsNullOrEmpty(control.Name))
        {
            resources.ApplyResources(control, control.Name);
        }

        Localize(toolTip, control, resources);

        // IsSubclassOf is false for the exact type, so only derived strips such as MenuStrip or
        // StatusStrip have their items localized here. Their Controls collection is not visited.
        if (control.GetType().IsSubclassOf(typeof(ToolStrip)))
        {
            Localize((ToolStrip)control, toolTip, resources);
            return;
        }

        // This matches only the exact SplitContainer type. Derived containers fall through to the
        // general child loop.
        if (control.GetType() == typeof(SplitContainer))
        {
            SplitContainer container = (SplitContainer)control;
            Localize(container.Panel1, toolTip, resources);
            Localize(container.Panel2, toolTip, resources);
            return;
        }

        foreach (Control childControl in control.Controls)
        {
            Localize(childControl, toolTip, resources);
        }

        #endregion
    }

    /// <summary>
    /// Localizes the column headers of the specified list view.
    /// </summary>
    /// <param name="control">The control.</param>
    /// <param name="listView">The list view.</param>
    /// <param name="columnResourceKeys">The resource key of each column.</param>
    public static void ApplyColumnHeaderResources(Control control, ListView listView, Dictionary<ColumnHeader, string> columnResourceKeys)
    {
        #region Code

        ComponentResourceManager resources = new ComponentResourceManager(control.GetType());

        // Derived list view types are left as they are.
        if (listView.GetType() != typeof(ListView))
        {
            return;
        }

        foreach (ColumnHeader column in listView.Columns)
        {
            string resKey;
            // Columns missing from the map keep their current text.
            if (columnResourceKeys.TryGetValue(column, out resKey))
            {
                resources.ApplyResources(column, resKey);
            }
        }

        #endregion
    }

    /// <summary>
    /// Localizes the specified tool strip item.
    /// </summary>
    /// <param name="toolStripItem">The tool strip item.</param>
    /// <param name="resources">The resources.</param>
    private static void Localize(ToolStripItem toolStripItem, ComponentResourceManager resources)
    {
        #region Code

        resources.ApplyResources(toolStripItem, toolStripItem.Name);

        // Drop-down items are visited only when the direct base type is ToolStripDropDownItem, as
        // for ToolStripMenuItem. Items derived further down are not recursed into.
        if (toolStripItem.GetType().BaseType != typeof(ToolStripDropDownItem))
        {
            return;
        }

        ToolStripDropDownItem dropDownItem = (ToolStripDropDownItem)toolStripItem;
        foreach (ToolStripItem childItem in dropDownItem.DropDownItems)
        {
            Localize(childItem, resources);
        }

        #endregion
    }

    /// <summary>
    /// Localizes the specified tool tip.
    /// </summary>
    /// <param name="toolTip">The tool tip.</param>
    /// <param name="control">The control.</param>
    /// <param name="resources">The resources.</param>
    private static void Localize(ToolTip toolTip, Control control, ResourceManager resources)
    {
        #region Code

        if (toolTip == null) return;
        string resourceKey = control.Name + ".ToolTip";
        // GetString without a culture uses the current UI culture. A missing or empty entry leaves
        // the existing tool tip in place.
        string resourceTip = resources.GetString(resourceKey);
        if (String.IsNullOrEmpty(resourceTip))
        {
            return;
        }

        string currentTip = toolTip.GetToolTip(control);
        // The resource text is applied only when it differs from the current tip.
        if (String.CompareOrdinal(currentTip, resourceTip) != 0)
        {
            toolTip.SetToolTip(control, resourceTip);
        }

        #endregion
    }

    /// <summary>
    /// Localizes the specified control.
    /// </summary>
    /// <param name="control">The control.</param>
    /// <param name="toolTip">The tool tip.</param>
    public static void ApplyToolTips(Control control, ToolTip toolTip)
    {
        #region Code

        ComponentResourceManager resources = new ComponentResourceManager(control.GetType());

        // "$this" is the designer key for the root control's own properties.
        resources.ApplyResources(control, "$this");

        // Only the children go through Localize, so the root control's own tool tip is not set
        // here.
        foreach (Control childControl in control.Controls)
        {
            Localize(childControl, toolTip, resources);
        }

        #endregion
    }

    /// <summary>
    /// Localizes the specified tool strip.
    /// </summary>
    /// <param name="toolStrip">The tool strip.</param>
    /// <param name="toolTip">The tool tip.</param>
    /// <param name="resources">The resources.</param>
    private static void Localize(ToolStrip toolStrip, ToolTip toolTip, ComponentResourceManager resources)
    {
        #region Code

        resources.ApplyResources(toolStrip, toolStrip.Name);
        Localize(toolTip, toolStrip, resources);

        foreach (ToolStripItem item in toolStrip.Items)
        {
            Localize(item, resources);
        }

        #endregion
    }

    /// <summary>
    /// Localizes the given tool strip for the specific form based on resources for
    /// the current UI (culture) language setting.
    /// </summary>
    /// <param name="toolStrip">The tool strip to be localized.</param>
    /// <param name="form">The form the tool strip sits on.</param>
    /// <param name="toolTip">The tool tip.</param>
    public static void ApplyToolStripLocalization(ToolStrip toolStrip, Form form, ToolTip toolTip)
    {
        #region Code

        // The strip's keys are read from the form's resources, so the strip must be declared on
        // that form.
        var resources = new ComponentResourceManager(form.GetType());
        Localize(toolStrip, toolTip, resources);

        #endregion
    }

    #endregion
}
