/*
 * Adds a safety confirmation step to a parameter grid: before a cell becomes the current cell, a
 * parameter found in the safety dictionary shows an OK/Cancel popup, and any result but OK cancels
 * the selection. The dictionary is refilled from the model that the DATA_SOURCE_PMPORT_MODELID
 * port and model id resolve to, on both set and update.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ExtGUILibrary.Controls;
using ExtGUILibrary.Panels;
using ParametersManager.Valorizations.Model;
using ParametersManager.Architecture;
using ExtGUILibrary.Controls.Syncfusion.ExtPSGridGrouping;
using ExtGUILibrary.Architecture;
using GUIDeviceLibrary.TabsPanel.Setting;
using GUIDeviceLibrary.SafetyPopup;

namespace DeviceView.TabsPanel.DeviceGridPanel
{
    public class ATV31DriveV1GridPanel : GridPanel
    {
        /// <summary>
        /// Filled by the two property handlers and read by the state-transition handler to look up
        /// the selected parameter.
        /// </summary>
        SafetyMessages m_safetyMsgs = new SafetyMessages();

        /// <summary>
        /// Initializes a new instance of the <see cref="ATV31DriveV1GridPanel"/> class.
        /// </summary>
        public ATV31DriveV1GridPanel()
        {
            this.Font = new Font("Arial", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// Events raised before the state for a given cell is changed
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ExtGUILibrary.Controls.Syncfusion.ExtPSGridGrouping.StateTransitionEventArgs"/> instance containing the event data.</param>
        protected override void OnBeforeStateTransition(object sender, StateTransitionEventArgs e)
        {
            // Only a transition into the current-cell state is checked; other state changes go
            // straight to the base class.
            if (e.CellState == CellStates.CurrentCell && e.StateValue)
            {
                if (e.Attribute != null && e.Attribute.Parent != null)
                {
                    // message for the selected cell
                    string paramId = e.Attribute.Parent.Id;

                    if (m_safetyMsgs.SafetyParameters.ContainsKey(paramId))
                    {
                        SafetyMessages.SafetyParameter param = m_safetyMsgs.SafetyParameters[paramId];

                        SafetyPopupWindow popup = new SafetyPopupWindow(param, DD.FM.Architecture.SafetyParams.ePopupButtonType.OKCancel);
                        // Any dialog result other than OK, including Cancel, stops the cell from
                        // becoming current.
                        if (popup.ShowDialog(this) != DialogResult.OK)
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }

            // Runs even after cancelling, so the base handler sees e.Cancel already set.
            base.OnBeforeStateTransition(sender, e);
        }

        /// <summary>
        /// Set the property
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="propertyValue"></param>
        public override void SetPropertyValue(string propertyName, object propertyValue)
        {
            if (propertyName == "DATA_SOURCE_PMPORT_MODELID")
            {
                // The value must be a boxed port and model id pair; any other type fails the cast.
                KeyValuePair<IParametersManagerPort, string> sourcePortNModel = (KeyValuePair<IParametersManagerPort, string>)propertyValue;

                // A missing port or empty model id skips the refill and leaves the earlier safety
                // entries untouched.
                if (sourcePortNModel.Key != null && !string.IsNullOrEmpty(sourcePortNModel.Value))
                {
                    IModel model = sourcePortNModel.Key.GetModel(sourcePortNModel.Value);
                    m_safetyMsgs.FillSafetyDictionaries(model);
                }
            }

            base.SetPropertyValue(propertyName, propertyValue);
        }

        /// <summary>
        /// Set the device panel value
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="propertyValue"></param>
        public override bool UpdatePropertyValue(string propertyName, object propertyValue)
        {
            // Unlike SetPropertyValue, the base update runs first, and its result is returned
            // unchanged by the refill below.
            bool result = base.UpdatePropertyValue(propertyName, propertyValue);

            if (propertyName == "DATA_SOURCE_PMPORT_MODELID")
            {
                KeyValuePair<IParametersManagerPort, string> sourcePortNModel = (KeyValuePair<IParametersManagerPort, string>)propertyValue;

                if (sourcePortNModel.Key != null && !string.IsNullOrEmpty(sourcePortNModel.Value))
                {
                    IModel model = sourcePortNModel.Key.GetModel(sourcePortNModel.Value);
                    m_safetyMsgs.FillSafetyDictionaries(model);
                }
            }

            return result;
        }
    }
}
