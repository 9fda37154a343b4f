// Stand-in for the IPAddress text control (an outside library that can't be had here). It holds
// only the members ServerAddressControl calls: a text box whose text is the address. It is written
// in IL because its property IPAddress is named like its class, which C# can't declare.
.assembly extern mscorlib { .publickeytoken = (B7 7A 5C 56 19 34 E0 89) .ver 4:0:0:0 }
.assembly extern System.Windows.Forms { .publickeytoken = (B7 7A 5C 56 19 34 E0 89) .ver 4:0:0:0 }
.assembly extern System.Drawing { .publickeytoken = (B0 3F 5F 7F 11 D5 0A 3A) .ver 4:0:0:0 }
.assembly IPAddress { .ver 1:0:0:0 }
.module IPAddress.dll

.class public auto ansi beforefieldinit IPAddress.IPAddress
	extends [System.Windows.Forms]System.Windows.Forms.TextBox
{
	// The control comes with its own context menu, as the real one does.
	.method public hidebysig specialname rtspecialname instance void .ctor() cil managed
	{
		ldarg.0
		call instance void [System.Windows.Forms]System.Windows.Forms.TextBox::.ctor()
		ldarg.0
		newobj instance void [System.Windows.Forms]System.Windows.Forms.ContextMenu::.ctor()
		callvirt instance void [System.Windows.Forms]System.Windows.Forms.Control::set_ContextMenu(class [System.Windows.Forms]System.Windows.Forms.ContextMenu)
		ret
	}

	.method public hidebysig specialname instance string get_IPAddress() cil managed
	{
		ldarg.0
		callvirt instance string [System.Windows.Forms]System.Windows.Forms.Control::get_Text()
		callvirt instance string [mscorlib]System.String::Trim()
		ret
	}

	.method public hidebysig specialname instance void set_IPAddress(string 'value') cil managed
	{
		ldarg.0
		ldarg.1
		callvirt instance void [System.Windows.Forms]System.Windows.Forms.Control::set_Text(string)
		ret
	}

	.method public hidebysig specialname instance valuetype [System.Drawing]System.Drawing.Color get_TextColor() cil managed
	{
		ldarg.0
		callvirt instance valuetype [System.Drawing]System.Drawing.Color [System.Windows.Forms]System.Windows.Forms.Control::get_ForeColor()
		ret
	}

	.method public hidebysig specialname instance void set_TextColor(valuetype [System.Drawing]System.Drawing.Color 'value') cil managed
	{
		ldarg.0
		ldarg.1
		callvirt instance void [System.Windows.Forms]System.Windows.Forms.Control::set_ForeColor(valuetype [System.Drawing]System.Drawing.Color)
		ret
	}

	.method public hidebysig specialname instance valuetype [System.Drawing]System.Drawing.Color get_TextBackColor() cil managed
	{
		ldarg.0
		callvirt instance valuetype [System.Drawing]System.Drawing.Color [System.Windows.Forms]System.Windows.Forms.Control::get_BackColor()
		ret
	}

	.method public hidebysig specialname instance void set_TextBackColor(valuetype [System.Drawing]System.Drawing.Color 'value') cil managed
	{
		ldarg.0
		ldarg.1
		callvirt instance void [System.Windows.Forms]System.Windows.Forms.Control::set_BackColor(valuetype [System.Drawing]System.Drawing.Color)
		ret
	}

	// Clears the address.
	.method public hidebysig instance void Reset() cil managed
	{
		ldarg.0
		ldstr ""
		callvirt instance void [System.Windows.Forms]System.Windows.Forms.Control::set_Text(string)
		ret
	}

	.property instance string IPAddress()
	{
		.get instance string IPAddress.IPAddress::get_IPAddress()
		.set instance void IPAddress.IPAddress::set_IPAddress(string)
	}

	.property instance valuetype [System.Drawing]System.Drawing.Color TextColor()
	{
		.get instance valuetype [System.Drawing]System.Drawing.Color IPAddress.IPAddress::get_TextColor()
		.set instance void IPAddress.IPAddress::set_TextColor(valuetype [System.Drawing]System.Drawing.Color)
	}

	.property instance valuetype [System.Drawing]System.Drawing.Color TextBackColor()
	{
		.get instance valuetype [System.Drawing]System.Drawing.Color IPAddress.IPAddress::get_TextBackColor()
		.set instance void IPAddress.IPAddress::set_TextBackColor(valuetype [System.Drawing]System.Drawing.Color)
	}
}
