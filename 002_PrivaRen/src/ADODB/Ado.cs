/*
 * Declares just enough of the ADO and CDO COM type libraries for managed code to read and write
 * record field values and to name CDO send and authentication modes. The interfaces carry GUID and
 * TypeIdentifier attributes, so the runtime matches them to the real COM types by identity rather
 * than by the assembly they come from.
 */
namespace ADODB
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("00000569-0000-0010-8000-00AA006D2EA4"), CompilerGenerated, TypeIdentifier]
    [ComImport, DefaultMember("Value")]
    public interface Field : Field20
    {
        /// <summary>
        /// Dispatch ID 0 is the COM default member, which is why DefaultMember("Value") is set on
        /// the interface; the value crosses as a VARIANT both ways.
        /// </summary>
        [DispId(0)]
        object Value { [return: MarshalAs(UnmanagedType.Struct)] [DispId(0)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [DispId(0)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    [TypeIdentifier, ComImport, Guid("0000054C-0000-0010-8000-00AA006D2EA4"), CompilerGenerated, DefaultMember("Value")]
    public interface Field20 : _ADO
    {
        [DispId(0)]
        object Value { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
    }

    [CompilerGenerated, TypeIdentifier, Guid("00000564-0000-0010-8000-00AA006D2EA4"), ComImport]
    public interface Fields : Fields20
    {
        /// <summary>
        /// The index is marshalled as a VARIANT, so a caller may pass either a field name or an
        /// ordinal.
        /// </summary>
        [DispId(0)]
        Field this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] get; }

        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        void Update();
    }
}


namespace CDO
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// These numbers must match the CDO type library, because the enum reaches COM as a plain
    /// integer.
    /// </summary>
    [TypeIdentifier("cd000000-8b95-11d1-82db-00c04fb1625d", "CDO.CdoProtocolsAuthentication")]
    public enum CdoProtocolsAuthentication
    {
        cdoAnonymous = 0,
        cdoBasic = 1,
        cdoNTLM = 2
    }

    [TypeIdentifier("cd000000-8b95-11d1-82db-00c04fb1625d", "CDO.CdoSendUsing")]
    public enum CdoSendUsing
    {
        cdoSendUsingPickup = 1,
        cdoSendUsingPort = 2
    }
}
