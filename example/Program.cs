/*
 * Creates a driver from the first argument, turns off events and prints its settings.
 */
using System;
using FiscalNET;

using (DriverFiscal driver = new DriverFiscal(args[0]))
{
    driver.NoEvents = true;
    Console.WriteLine("Printer: " + driver.Printer + ", NoEvents: " + driver.NoEvents);
}
