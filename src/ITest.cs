/*
 * COM interface for a test object: Add returns a sum and Error raises an error.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib {
    [Guid("F307ED98-5D12-4252-9650-E845376C271D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ITest {
        [DispId(1)]
        int Add(int a, int b);

        [DispId(2)]
        void Error();
    }
}
