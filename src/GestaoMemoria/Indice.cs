/*
 * Turns a list of memory addresses into bytes, four per address, and provides a helper that runs
 * two full garbage-collection passes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace SELTEZA.GestaoMemoria
{
    class Indice : List<MemAddress>
    {
        public List<Byte> Serialize()
        {
            List<Byte> bytes = new List<Byte>();
            foreach (MemAddress mem in this)
            {
                // Big-endian, most significant byte first: address 0x01020304 is written as 01 02
                // 03 04.
                bytes.Add((byte)(mem.Address >> 24));
                bytes.Add((byte)(mem.Address >> 16));
                bytes.Add((byte)(mem.Address >> 8));
                bytes.Add((byte)(mem.Address));
            }
            return bytes;
        }
    }
    public class MemAddress
    {
        public int Address;
        public MemAddress(int address)
        {
            Address = address;
        }
    }
    static class Memory
    {
        [DllImport("kernel32.dll")]
        public static extern bool SetProcessWorkingSetSize(IntPtr proc, int min, int max);
        public static void ReduceMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // The second collection reclaims objects whose finalizers ran during the first wait.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
