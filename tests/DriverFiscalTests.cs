/*
 * Tests disposal and error events of DriverFiscal through a subclass that exposes its protected
 * raise and Dispose methods, while Closes reads an integer exported by the native fiscal library
 * to count disposals.
 */
using System;
using System.Runtime.InteropServices;
using FiscalNET;
using Xunit;

public class DriverFiscalTests
{
    class Driver : DriverFiscal
    {
        public Driver() : base("FP-1") { }
        public void Fiscal(uint a, uint b) { raise_OnFiscalError(a, b); }
        public void Error(DriverError err) { raise_OnDriverError(err); }
        public void Release(bool disposing) { Dispose(disposing); }
    }

    static int Closes()
    {
        IntPtr lib = NativeLibrary.Load("fiscal", typeof(DriverFiscal).Assembly, null);
        return Marshal.ReadInt32(NativeLibrary.GetExport(lib, "closes"));
    }

    [Fact]
    public void DisposeClosesThePortOnce()
    {
        Driver driver = new Driver();
        int before = Closes();
        // Dispose(false) leaves the count unchanged, the public Dispose raises it by one, and a
        // second call adds nothing.
        driver.Release(false);
        Assert.Equal(before, Closes());
        driver.Dispose();
        Assert.Equal(before + 1, Closes());
        driver.Dispose();
        Assert.Equal(before + 1, Closes());
    }

    [Fact]
    public void ErrorsReachSubscribersOnly()
    {
        Driver driver = new Driver();
        // These are raised before any handler is attached, so they must not fail and must not
        // later show up in words or error.
        driver.Fiscal(1, 2);
        driver.Error(DriverError.NoPort);
        uint[] words = null;
        DriverError? error = null;
        driver.OnFiscalError += (a, b) => words = new uint[] { a, b };
        driver.OnDriverError += err => error = err;
        driver.Fiscal(7, 9);
        driver.Error(DriverError.NoPrinter);
        Assert.Equal(new uint[] { 7, 9 }, words);
        Assert.Equal(DriverError.NoPrinter, error);
    }
}
