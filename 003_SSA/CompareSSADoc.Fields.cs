using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
	/// <summary>
	/// Clase que se encarga de seleccionar la información modificada entre dos documentos.
	/// </summary>
	[ProgId("SSA.CompareDocuments"), ClassInterface(ClassInterfaceType.None)]
	public partial class CompareSSADoc : ICompareSSADoc
	{
        //PreviousDocument
		private List<Entity> m_PreviousDocEntities = null;

        //ExistingDocument
		private List<Entity> m_ExistingDocEntities = null;

        //Resultado
		private ChangeDataCollection m_UpdatedData = null;

        //Documento sobre el que se harán los cambios indicados
		private SSADocument m_PreviousDocument = null;

        //Información del fichero con el que se ha de comparar
		private SSADocument m_ExistingDocument;

		/// <summary>
		/// Selects which rim check flow diversions get: RIM_ELEVATION under ELEVATION, the initial
		/// value, or MAX_DEPTH under DEPTH.
		/// </summary>
		private PROJECT_MODE m_ProjectMode = PROJECT_MODE.ELEVATION;
	}
}
