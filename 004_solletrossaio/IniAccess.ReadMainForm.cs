/*
 * Fills the main form's five entries in ProjectINI. Hard-coded defaults are seeded when the
 * collection is empty. If the INI file exists, each entry is then overwritten from the main-form
 * section.
 */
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
        // Seeding only when the collection is empty keeps a repeated call from adding the same
        // five keys again.
        if (ProjectINI.MainForm.Keys.Count() == 0) {
          // default values
          ProjectINI.MainForm.Add(MAIN_FORM_PROP.STATE, 2);
          ProjectINI.MainForm.Add(MAIN_FORM_PROP.LEFT, 1788);
          ProjectINI.MainForm.Add(MAIN_FORM_PROP.TOP, 152);
          ProjectINI.MainForm.Add(MAIN_FORM_PROP.WIDTH, 1092);
          ProjectINI.MainForm.Add(MAIN_FORM_PROP.HEIGHT, 704);
        }
        // Without the file, the seeded or earlier values stay unchanged.
        if (File.Exists(m_IniFilePath)) { // an existing (or default) INI file
          MyIni = new IniFile(m_IniFilePath);
          // Each ToIntDef argument repeats the seeded default for that key, such as 2 for State.
          ProjectINI.MainForm[MAIN_FORM_PROP.STATE] =
                 MyIni.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.MAIN_FORM), "State").ToIntDef(2);
          ProjectINI.MainForm[MAIN_FORM_PROP.LEFT] =
                 MyIni.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.MAIN_FORM), "Left").ToIntDef(1788);
          ProjectINI.MainForm[MAIN_FORM_PROP.TOP] =
                 MyIni.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.MAIN_FORM), "Top").ToIntDef(152);
          ProjectINI.MainForm[MAIN_FORM_PROP.WIDTH] =
                 MyIni.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.MAIN_FORM), "Width").ToIntDef(1092);
          ProjectINI.MainForm[MAIN_FORM_PROP.HEIGHT] =
                 MyIni.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.MAIN_FORM), "Height").ToIntDef(704);
        }
      } catch { throw; }
    }
    #endregion
  }
}
