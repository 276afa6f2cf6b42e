using System.IO;
using System.Linq;
using Autodesk.SOLLETRO.Utils;
using Autodesk.SOLLETRO.SSA.Data;

namespace Autodesk.SOLLETRO.SSA.IO {
  public partial class IniAccess {
    #region  MAIN FORM SETTINGS 
    private void ImportMainFormData() {
      IniFile MyIni = null;
      try {
        if (ProjectINI.MainForm.Keys.Count() == 0) {
          // default values
          ProjectINI.MainForm.Add(MAIN_FORM_PROP.State, 2);
          ProjectINI.MainForm.Add(MAIN_FORM_PROP.Left, 1788);
          ProjectINI.MainForm.Add(MAIN_FORM_PROP.Top, 152);
          ProjectINI.MainForm.Add(MAIN_FORM_PROP.Width, 1092);
          ProjectINI.MainForm.Add(MAIN_FORM_PROP.Height, 704);
        }
        if (File.Exists(m_IniFilePath)) { // an existing (or default) INI file
          MyIni = new IniFile(m_IniFilePath);
          ProjectINI.MainForm[MAIN_FORM_PROP.State] =
                 MyIni.IniReadValue(INI_FILE_SECTIONS.MAIN_FORM.GetStringValue(), "State").ToIntDef(2);
          ProjectINI.MainForm[MAIN_FORM_PROP.Left] =
                 MyIni.IniReadValue(INI_FILE_SECTIONS.MAIN_FORM.GetStringValue(), "Left").ToIntDef(1788);
          ProjectINI.MainForm[MAIN_FORM_PROP.Top] =
                 MyIni.IniReadValue(INI_FILE_SECTIONS.MAIN_FORM.GetStringValue(), "Top").ToIntDef(152);
          ProjectINI.MainForm[MAIN_FORM_PROP.Width] =
                 MyIni.IniReadValue(INI_FILE_SECTIONS.MAIN_FORM.GetStringValue(), "Width").ToIntDef(1092);
          ProjectINI.MainForm[MAIN_FORM_PROP.Height] =
                 MyIni.IniReadValue(INI_FILE_SECTIONS.MAIN_FORM.GetStringValue(), "Height").ToIntDef(704);
        }
      } catch { throw; }
    }
    #endregion
  }
}
