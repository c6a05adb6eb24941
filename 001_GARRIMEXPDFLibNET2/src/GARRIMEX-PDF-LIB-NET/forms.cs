/*
 * Wraps native form-field pointers. CFieldItem exposes a field's description (/TU), name, actions
 * and /Ff flags. CFieldControls exposes the field's widget controls, building each through
 * CControlConstructor.Create.
 */
using Engine = SX_PDF_LIB.Engine;

namespace SX_PDF_LIB_NET
{
    class CFieldItem : IFieldItem
    {
        internal unsafe SX_PDF_LIB.IFieldItem* m_pNObj;

        internal unsafe CFieldItem(SX_PDF_LIB.IFieldItem* pNObj)
        {
            m_pNObj = pNObj;
        }

        /// <summary>
        /// The field pointer is cast straight to a control-list pointer, so the same native object
        /// is read as its list of controls.
        /// </summary>
        public unsafe IFieldControls Controls => new CFieldControls((SX_PDF_LIB.IFieldControls*)m_pNObj);
        public unsafe string Description { get => Engine.Get<string>(m_pNObj, "/TU"); set => Engine.Set(m_pNObj, "/TU", value); }
        public unsafe IActions GetActions(PDF_EVENT_TYPE eType) => new CActions(Engine.Actions(m_pNObj, eType));
        public unsafe string Name => Engine.FieldName(m_pNObj);
        /// <summary>
        /// The third argument is a mask: 1 is read-only, 2 is required and 4 is no-export.
        /// </summary>
        public unsafe bool NoExport { get => Engine.GetFlag(m_pNObj, "/Ff", 4); set => Engine.SetFlag(m_pNObj, "/Ff", 4, value); }
        public unsafe bool ReadOnly { get => Engine.GetFlag(m_pNObj, "/Ff", 1); set => Engine.SetFlag(m_pNObj, "/Ff", 1, value); }
        public unsafe bool Required { get => Engine.GetFlag(m_pNObj, "/Ff", 2); set => Engine.SetFlag(m_pNObj, "/Ff", 2, value); }
    }

    class CFieldControls : IFieldControls
    {
        private unsafe SX_PDF_LIB.IFieldControls* m_pNObj;

        internal unsafe CFieldControls(SX_PDF_LIB.IFieldControls* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Count => (ulong)Engine.Controls(m_pNObj).Count;
        /// <summary>
        /// The control list is fetched again on each call, and iIndex reaches Engine.At without a
        /// range check.
        /// </summary>
        public unsafe IFormControl GetItem(ulong iIndex) => CControlConstructor.Create((SX_PDF_LIB.IAnnotation*)Engine.At(Engine.Controls(m_pNObj), iIndex));
    }
}
