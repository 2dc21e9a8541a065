/*
 * Sends text or raw bytes to a USB printer chosen by its device path. GetPrinters narrows all USB
 * devices to those whose Service equals a fixed value. The online check and the send both search
 * that list for the device whose DevicePath equals the Printer field, so Printer must be set
 * first. Print encodes the text, appends a suffix, unescapes it and passes the bytes to
 * sendDataToUsb.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace USBPrint
{
public class UsbPrint
{
	/// <summary>
	/// Device path compared by IsSelectedPrinter and IsTargetPrinter; null, empty or whitespace
	/// makes GetPrinterOnlineState report offline.
	/// </summary>
	public string Printer;
    Encoding utf8 = Encoding.GetEncoding(B4X.item0);
    public List<USBDevice> GetPrinters()
    {
			List<USBDevice> devices = WindowsUSB.GetAllUsbDevices();
            if (devices == null) return null;
			IEnumerable<USBDevice> filtered = devices.Where(delegate(USBDevice item)
			{
				string text = item.Service;
				return text == B4X.item2;
			});
			if (filtered == null) return null;
			return filtered.ToList();
    }
	
    /// <summary>
    /// True only when a device in the current filtered list matches Printer; any exception counts
    /// as offline.
    /// </summary>
    public bool GetPrinterOnlineState()
    {
        if (string.IsNullOrWhiteSpace(Printer)) return false;
        try
        {
            var printers = GetPrinters();
            if (printers == null) return false;
            var thePrinter = printers.Find(IsSelectedPrinter);
            return thePrinter != null;
        }
        catch (Exception)
        {
            return false;
        }
    }
	

    /// <summary>
    /// Returns true once Write finishes without throwing, and false when nothing matches or a step
    /// throws. The finally block closes and disposes the device either way and swallows errors from
    /// that cleanup.
    /// </summary>
    public bool sendDataToUsb(byte[] data)
    {
        USBDevice theUsbPrinter = null;
        try
        {
            var thePrinters = GetPrinters();
            theUsbPrinter = thePrinters?.Find(IsTargetPrinter);
            if (theUsbPrinter != null)
            {
                theUsbPrinter.Open();
                theUsbPrinter.Write(data);
                return true;
            }
            return false;
        }
        catch (Exception)
        {
            return false;
        }
        finally
        {
            try
            {
                if (theUsbPrinter != null)
                {
                    theUsbPrinter.Close();
                }
                theUsbPrinter?.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }
	
	public void Print(string model)
    {
        if (string.IsNullOrWhiteSpace(model))
        {
            return;
        }
		// Takes the text's bytes in the utf8 field's encoding and reads them back in the same
		// encoding, so only characters that encoding cannot represent change here.
		model = utf8.GetString(utf8.GetBytes(model));
		// Appended before Regex.Unescape runs, so escape sequences in the suffix become characters
		// too.
		model = model + B4X.item1;
        // The result of sendDataToUsb is discarded, so Print gives no sign of failure.
        sendDataToUsb(utf8.GetBytes(Regex.Unescape(model)));
    }

    private bool IsSelectedPrinter(USBDevice device)
    {
        return device.DevicePath == Printer;
    }

    private bool IsTargetPrinter(USBDevice device)
    {
        return device.DevicePath == Printer;
    }
}
}
