/*
 * Declares a parameterless callback delegate and a set of internal enums with fixed numeric
 * values. Two of the enums are bit flags meant to be combined with bitwise OR.
 */
using System;
using System.Security;

namespace Suitcase.Utils
{
    public delegate void OperationCallback();
}

namespace Suitcase
{
    /// <summary>
    /// Starts at 1, so default(UnionChoice) is 0 and matches no member; UiChoice does the same.
    /// </summary>
    enum UnionChoice
    {
        File = 1,
        Catalog,
        Blob,
        Signer,
        Cert
    }

    enum UiChoice
    {
        All = 1,
        NoUI,
        NoBad,
        NoGood
    }

    enum StateAction
    {
        Ignore = 0,
        Verify,
        Close,
        AutoCache,
        AutoCacheFlush
    }

    /// <summary>
    /// Each member is a single bit, so combinations such as RevocationCheckChain | Safer give
    /// 0x140.
    /// </summary>
    [Flags]
    enum TrustProviderFlags
    {
        UseIE4Trust = 0x00000001,
        NoIE4Chain = 0x00000002,
        NoPolicyUsage = 0x00000004,
        RevocationCheckNone = 0x00000010,
        RevocationCheckEndCert = 0x00000020,
        RevocationCheckChain = 0x00000040,
        RecovationCheckChainExcludeRoot = 0x00000080,
        Safer = 0x00000100,
        HashOnly = 0x00000200,
        UseDefaultOSVerCheck = 0x00000400,
        LifetimeSigning = 0x00000800,
    }

    enum UIContext
    {
        Execute = 0,
        Install = 1,
    }

    [Flags]
    enum RevocationCheckFlags
    {
        None = 0x00000000,
        WholeChain = 0x00000001
    }

    enum AllocMethod
    {
        HGlobal,
        CoTaskMem
    }
}
