// Stand-in for the native engine SX_PDF_LIB: its core. Engine objects are PDFsharp objects (or small
// classes of this stand-in) reached through the pointers that the wrapper holds; the shared calls here
// read and write a value of an engine object, so that a plain property is one line in the wrapper.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB;

internal static unsafe partial class Engine
{
    private sealed class SameObject : IEqualityComparer<object>
    {
        bool IEqualityComparer<object>.Equals(object x, object y) { return ReferenceEquals(x, y); }
        int IEqualityComparer<object>.GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
    }

    private static readonly Dictionary<object, IntPtr> s_Ptrs = new Dictionary<object, IntPtr>(new SameObject());
    private static readonly ConditionalWeakTable<object, Dictionary<string, object>> s_Bags = new ConditionalWeakTable<object, Dictionary<string, object>>();

    // The one pointer of an engine object: a struct whose one field is the object's GC handle.
    internal static T* Ptr<T>(object o) where T : unmanaged
    {
        if (o == null)
        {
            return null;
        }
        lock (s_Ptrs)
        {
            IntPtr p;
            if (!s_Ptrs.TryGetValue(o, out p))
            {
                p = Marshal.AllocHGlobal(IntPtr.Size);
                *(IntPtr*)p = GCHandle.ToIntPtr(GCHandle.Alloc(o));
                s_Ptrs[o] = p;
            }
            return (T*)p;
        }
    }

    internal static object Obj(void* p)
    {
        if (p == null)
        {
            throw Fail((PDFExceptionType)Module1.BadPtrErrorCode(null), "null object");
        }
        return GCHandle.FromIntPtr(*(IntPtr*)p).Target;
    }

    internal static T Obj<T>(void* p) where T : class
    {
        return p == null ? null : (T)Obj(p);
    }

    internal static void Retarget(void* p, object o)
    {
        lock (s_Ptrs)
        {
            s_Ptrs.Remove(Obj(p));
            GCHandle pHandle = GCHandle.FromIntPtr(*(IntPtr*)p);
            pHandle.Target = o;
            s_Ptrs[o] = (IntPtr)p;
        }
    }

    internal static T* Part<T>(void* p, string sName) where T : unmanaged
    {
        object o = Obj(p);
        return Ptr<T>(o.GetType().GetProperty(sName).GetValue(o));
    }

    internal static PDFException Fail(PDFExceptionType eType, string sMessage)
    {
        return new PDFException(eType, sMessage);
    }

    internal static PDFException OutOfRange(ulong iIndex)
    {
        return Fail(PDFExceptionType.PDF_OUTOFRANGE, "index " + iIndex + " is out of range");
    }

    internal static T At<T>(IList<T> pList, ulong iIndex)
    {
        if (iIndex >= (ulong)pList.Count)
        {
            throw OutOfRange(iIndex);
        }
        return pList[(int)iIndex];
    }

    internal static PdfPage At(PdfPages pPages, ulong iIndex)
    {
        return At(new List<PdfPage>(pPages), iIndex);
    }

    internal static Dictionary<string, object> Bag(object o)
    {
        return s_Bags.GetOrCreateValue(o);
    }

    // A value of an engine object. "/A/B" is the entry /B of the dictionary in /A of a PDF object;
    // any other key is a property of the object, or else a value that the object keeps.
    internal static T Get<T>(void* p, string sKey)
    {
        object o = Obj(p);
        if (sKey[0] == '/')
        {
            string sLast;
            PdfDictionary pDict = Walk(o, sKey, false, out sLast);
            object pValue = pDict == null ? null : FromPdf(pDict.Elements[sLast], typeof(T));
            return pValue == null ? default(T) : (T)pValue;
        }
        PropertyInfo pProp = Property(o, sKey);
        if (pProp != null)
        {
            return (T)pProp.GetValue(o);
        }
        object pBagValue;
        return Bag(o).TryGetValue(sKey, out pBagValue) && pBagValue != null ? (T)pBagValue : default(T);
    }

    internal static void Set<T>(void* p, string sKey, T value)
    {
        object o = Obj(p);
        if (sKey[0] == '/')
        {
            string sLast;
            PdfDictionary pDict = Walk(o, sKey, true, out sLast);
            PdfItem pItem = ToPdf(value);
            if (pItem == null)
            {
                pDict.Elements.Remove(sLast);
            }
            else
            {
                pDict.Elements[sLast] = pItem;
            }
            return;
        }
        PropertyInfo pProp = Property(o, sKey);
        if (pProp != null)
        {
            pProp.SetValue(o, value);
            return;
        }
        Bag(o)[sKey] = value;
    }

    internal static bool GetFlag(void* p, string sKey, long iBit)
    {
        return (Get<long>(p, sKey) & iBit) != 0;
    }

    internal static void SetFlag(void* p, string sKey, long iBit, bool bOn)
    {
        long iFlags = Get<long>(p, sKey);
        Set(p, sKey, bOn ? iFlags | iBit : iFlags & ~iBit);
    }

    internal static void GetData(void* p, string sKey, CIStreamWrapper* pStream)
    {
        string sLast;
        PdfDictionary pDict = Walk(Obj(p), sKey, false, out sLast);
        PdfDictionary pStreamDict = pDict == null ? null : Deref(pDict.Elements[sLast]) as PdfDictionary;
        WriteAll(pStream, pStreamDict == null || pStreamDict.Stream == null ? new byte[0] : pStreamDict.Stream.UnfilteredValue);
    }

    internal static void SetData(void* p, string sKey, CIStreamWrapper* pStream)
    {
        string sLast;
        PdfDictionary pDict = Walk(Obj(p), sKey, true, out sLast);
        PdfDictionary pStreamDict = NewIndirect(DocumentOf(pDict));
        pStreamDict.CreateStream(ReadAll(pStream));
        pDict.Elements[sLast] = pStreamDict.Reference;
    }

    internal static byte[] ReadAll(CIStreamWrapper* pStream)
    {
        MemoryStream pBytes = new MemoryStream();
        byte[] buffer = new byte[65536];
        uint iRead = 0;
        fixed (byte* pBuffer = buffer)
        {
            do
            {
                iRead = 0;
                if (Module1.StreamRead(pStream, pBuffer, (uint)buffer.Length, &iRead) != 0)
                {
                    Module1.StreamRelease(pStream);
                    throw Fail(PDFExceptionType.PDF_INVALIDUSE, "the stream cannot be read");
                }
                pBytes.Write(buffer, 0, (int)iRead);
            }
            while (iRead > 0);
        }
        Module1.StreamRelease(pStream);
        return pBytes.ToArray();
    }

    internal static void WriteAll(CIStreamWrapper* pStream, byte[] data)
    {
        uint iWritten = 0;
        int hr;
        fixed (byte* pData = data)
        {
            hr = data.Length == 0 ? 0 : Module1.StreamWrite(pStream, pData, (uint)data.Length, &iWritten);
        }
        Module1.StreamRelease(pStream);
        if (hr != 0)
        {
            throw Fail(PDFExceptionType.PDF_INVALIDUSE, "the stream cannot be written");
        }
    }

    internal static void Progress(CNPDFProgressWrapper* pProg, ulong iComplete)
    {
        if (pProg != null)
        {
            Module1.ProgressStatus(pProg, (uint)iComplete);
        }
    }

    internal static PdfItem Deref(PdfItem pItem)
    {
        PdfReference pRef = pItem as PdfReference;
        return pRef != null ? pRef.Value : pItem;
    }

    internal static PdfDocument DocumentOf(PdfObject pObject)
    {
        return (PdfDocument)typeof(PdfObject).GetProperty("Owner", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(pObject);
    }

    internal static object Call(object o, string sName, params object[] args)
    {
        return o.GetType().GetMethod(sName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).Invoke(o, args);
    }

    internal static PdfDictionary NewIndirect(PdfDocument pDoc)
    {
        PdfDictionary pDict = new PdfDictionary(pDoc);
        pDoc.Internals.AddObject(pDict);
        return pDict;
    }

    private static PropertyInfo Property(object o, string sName)
    {
        PropertyInfo pProp = o.GetType().GetProperty(sName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return pProp != null && pProp.CanRead && pProp.CanWrite ? pProp : null;
    }

    private static PdfDictionary Walk(object o, string sKey, bool bCreate, out string sLast)
    {
        string[] keys = sKey.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        PdfDictionary pDict = o as PdfDictionary ?? (o as PdfDocument)?.Internals.Catalog;
        for (int i = 0; pDict != null && i < keys.Length - 1; i++)
        {
            PdfDictionary pNext = Deref(pDict.Elements["/" + keys[i]]) as PdfDictionary;
            if (pNext == null && bCreate)
            {
                pNext = new PdfDictionary(DocumentOf(pDict));
                pDict.Elements["/" + keys[i]] = pNext;
            }
            pDict = pNext;
        }
        sLast = "/" + keys[keys.Length - 1];
        return pDict;
    }

    private static double Number(PdfItem pItem)
    {
        pItem = Deref(pItem);
        if (pItem is PdfBoolean)
        {
            return ((PdfBoolean)pItem).Value ? 1 : 0;
        }
        return pItem is PdfNumber ? Convert.ToDouble(pItem, System.Globalization.CultureInfo.InvariantCulture) : 0;
    }

    internal static object FromPdf(PdfItem pItem, Type t)
    {
        pItem = Deref(pItem);
        if (pItem == null)
        {
            return null;
        }
        if (t == typeof(string))
        {
            return pItem is PdfString ? ((PdfString)pItem).Value : pItem is PdfName ? ((PdfName)pItem).Value.Substring(1) : pItem.ToString();
        }
        if (t == typeof(bool))
        {
            return pItem is PdfBoolean ? ((PdfBoolean)pItem).Value : Number(pItem) != 0;
        }
        if (t == typeof(DateTime))
        {
            return ParseDate(pItem is PdfString ? ((PdfString)pItem).Value : pItem.ToString());
        }
        if (t.IsEnum)
        {
            return Enum.ToObject(t, (long)Number(pItem));
        }
        if (t.IsPrimitive)
        {
            return Convert.ChangeType(Number(pItem), t);
        }
        PdfRectangle pBox = pItem as PdfRectangle;
        if (pBox != null && t == typeof(PDF_Rect))
        {
            return new PDF_Rect { dLeft = pBox.X1, dBottom = pBox.Y1, dRight = pBox.X2, dTop = pBox.Y2 };
        }
        PdfArray pArray = pItem as PdfArray;
        if (pArray == null)
        {
            return null;
        }
        if (t == typeof(PDF_Rect))
        {
            return new PDF_Rect { dLeft = Number(pArray.Elements[0]), dBottom = Number(pArray.Elements[1]), dRight = Number(pArray.Elements[2]), dTop = Number(pArray.Elements[3]) };
        }
        if (t == typeof(PDF_Color))
        {
            int iCount = pArray.Elements.Count;
            double dGray = iCount > 0 ? Number(pArray.Elements[0]) : 0;
            return new PDF_Color { eColorSpace = iCount == 4 ? PDF_COLOR_SPACE.PDF_COLOR_SPACE_CMYK : PDF_COLOR_SPACE.PDF_COLOR_SPACE_RGB, dC0 = dGray, dC1 = iCount > 1 ? Number(pArray.Elements[1]) : dGray, dC2 = iCount > 2 ? Number(pArray.Elements[2]) : dGray, dC3 = iCount > 3 ? Number(pArray.Elements[3]) : 0 };
        }
        object pValue = Activator.CreateInstance(t);
        FieldInfo[] fields = t.GetFields(BindingFlags.Instance | BindingFlags.Public);
        for (int i = 0; i < fields.Length && i < pArray.Elements.Count; i++)
        {
            fields[i].SetValue(pValue, FromPdf(pArray.Elements[i], fields[i].FieldType));
        }
        return pValue;
    }

    internal static PdfItem ToPdf(object value)
    {
        if (value == null)
        {
            return null;
        }
        if (value is string)
        {
            return new PdfString((string)value, PdfStringEncoding.Unicode);
        }
        if (value is bool)
        {
            return new PdfBoolean((bool)value);
        }
        if (value is DateTime)
        {
            return new PdfString(((DateTime)value).ToString("'D:'yyyyMMddHHmmss"));
        }
        if (value is double || value is float)
        {
            return new PdfReal(Convert.ToDouble(value));
        }
        if (value is Enum || value.GetType().IsPrimitive)
        {
            long iValue = Convert.ToInt64(value);
            return iValue >= int.MinValue && iValue <= int.MaxValue ? (PdfItem)new PdfInteger((int)iValue) : new PdfLongInteger(iValue);
        }
        if (value is PDF_Rect)
        {
            PDF_Rect sRect = (PDF_Rect)value;
            return Array(sRect.dLeft, sRect.dBottom, sRect.dRight, sRect.dTop);
        }
        if (value is PDF_Color)
        {
            PDF_Color sColor = (PDF_Color)value;
            return sColor.eColorSpace == PDF_COLOR_SPACE.PDF_COLOR_SPACE_CMYK ? Array(sColor.dC0, sColor.dC1, sColor.dC2, sColor.dC3) : Array(sColor.dC0, sColor.dC1, sColor.dC2);
        }
        PdfArray pArray = new PdfArray();
        foreach (FieldInfo pField in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            pArray.Elements.Add(ToPdf(pField.GetValue(value)) ?? PdfNull.Value);
        }
        return pArray;
    }

    internal static PdfArray Array(params double[] values)
    {
        PdfArray pArray = new PdfArray();
        foreach (double dValue in values)
        {
            pArray.Elements.Add(new PdfReal(dValue));
        }
        return pArray;
    }

    private static DateTime ParseDate(string sDate)
    {
        string sDigits = sDate.StartsWith("D:") ? sDate.Substring(2) : sDate;
        sDigits = (sDigits.Length >= 14 ? sDigits.Substring(0, 14) : sDigits.PadRight(14, '0').Substring(0, 14));
        DateTime dtValue;
        return DateTime.TryParseExact(sDigits, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dtValue) ? dtValue : DateTime.MinValue;
    }
}
