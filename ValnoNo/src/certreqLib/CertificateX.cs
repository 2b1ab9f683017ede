using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace certreqLib
{
    /// <summary>
    /// One certificate of the collection, as ICertificateCollectionX.GetAt returns it. Only the
    /// members OneCertHelper.GetCertList reads are declared.
    /// </summary>
    [ComImport, Guid("AB4D38A0-C350-4355-BB1C-FDD424D83EAE"), TypeIdentifier]
    public interface CertificateX
    {
        [DispId(1)]
        string Issuer
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(2)]
        string Subject
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// 1 签名证书，2 加密证书
        /// </summary>
        [DispId(3)]
        int KeyUsage
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            get;
        }
        [DispId(4)]
        string SerialNumber
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(5)]
        string ProviderName
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(6)]
        int Keybits
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
            get;
        }
        [DispId(7)]
        string ContainerName
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// yyyy-MM-dd HH:mm:ss
        /// </summary>
        [DispId(8)]
        string NotBeforeSystemTime
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// yyyy-MM-dd HH:mm:ss
        /// </summary>
        [DispId(9)]
        string NotAfterSystemTime
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(10)]
        string SignatureAlgorithm
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
