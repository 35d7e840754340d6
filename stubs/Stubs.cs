// Stand-ins for the libraries the panel is built on, not available here.
using System.Collections.Generic;
using System.Windows.Forms;
using DD.FM.Architecture.SafetyParams;
using ExtGUILibrary.Architecture;
using ExtGUILibrary.Controls.Syncfusion.ExtPSGridGrouping;
using GUIDeviceLibrary.TabsPanel.Setting;
using ParametersManager.Architecture;
using ParametersManager.Valorizations.Model;

namespace ParametersManager.Valorizations.Model
{
    public interface IModel : IEnumerable<Parameter>
    {
    }

    public class Model : List<Parameter>, IModel
    {
    }

    public class Parameter
    {
        public string Id { get; set; }
        public string SafetyMessage;
    }

    public class ParameterAttribute
    {
        public Parameter Parent;
    }
}

namespace ParametersManager.Architecture
{
    public interface IParametersManagerPort
    {
        IModel GetModel(string modelId);
    }

    public class ParametersManagerPort : Dictionary<string, IModel>, IParametersManagerPort
    {
        public IModel GetModel(string modelId)
        {
            return this[modelId];
        }
    }
}

namespace ExtGUILibrary.Architecture
{
    public enum CellStates
    {
        CurrentCell
    }
}

namespace ExtGUILibrary.Controls.Syncfusion.ExtPSGridGrouping
{
    public class StateTransitionEventArgs : System.EventArgs
    {
        public CellStates CellState;
        public bool StateValue;
        public ParameterAttribute Attribute;
        public bool Cancel;
    }
}

namespace ExtGUILibrary.Panels
{
    public class GridPanel : DataGridView
    {
        protected virtual void OnBeforeStateTransition(object sender, StateTransitionEventArgs e)
        {
        }

        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            StateTransitionEventArgs e = new StateTransitionEventArgs { CellState = CellStates.CurrentCell, StateValue = true };
            if (rowIndex >= 0 && rowIndex != CurrentCellAddress.Y)
            {
                e.Attribute = new ParameterAttribute { Parent = (Parameter)Rows[rowIndex].DataBoundItem };
                OnBeforeStateTransition(this, e);
            }
            return !e.Cancel && base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }

        public virtual bool UpdatePropertyValue(string propertyName, object propertyValue)
        {
            if (propertyName != "DATA_SOURCE_PMPORT_MODELID")
            {
                return false;
            }
            KeyValuePair<IParametersManagerPort, string> source = (KeyValuePair<IParametersManagerPort, string>)propertyValue;
            DataSource = source.Key == null || string.IsNullOrEmpty(source.Value) ? null : source.Key.GetModel(source.Value);
            return true;
        }

        public virtual void SetPropertyValue(string propertyName, object propertyValue)
        {
            UpdatePropertyValue(propertyName, propertyValue);
        }
    }
}

namespace DD.FM.Architecture.SafetyParams
{
    public enum ePopupButtonType
    {
        OKCancel
    }
}

namespace GUIDeviceLibrary.TabsPanel.Setting
{
    public class SafetyMessages
    {
        public class SafetyParameter
        {
            public string Id, Message;
        }

        public Dictionary<string, SafetyParameter> SafetyParameters = new Dictionary<string, SafetyParameter>();

        public void FillSafetyDictionaries(IModel model)
        {
            SafetyParameters.Clear();
            foreach (Parameter parameter in model)
            {
                if (!string.IsNullOrEmpty(parameter.SafetyMessage))
                {
                    SafetyParameters.Add(parameter.Id, new SafetyParameter { Id = parameter.Id, Message = parameter.SafetyMessage });
                }
            }
        }
    }
}

namespace GUIDeviceLibrary.SafetyPopup
{
    public class SafetyPopupWindow : Form
    {
        public SafetyPopupWindow(SafetyMessages.SafetyParameter param, ePopupButtonType buttonType)
        {
            Text = param.Id;
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.Add(new Label { Text = param.Message, AutoSize = true });
            panel.Controls.Add(new Button { Text = "OK", DialogResult = DialogResult.OK });
            panel.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
            Controls.Add(panel);
        }
    }
}
