/*
 * Names five status values as enum values 0 to 4, so Init, not None, is the default value 0.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.ServiceProcess;
using System.Security;
using System.Security.Cryptography;
using System.Management;
using System.IO.Compression;
using System.Web;


namespace com.welteno.gallero
{
	public enum Status
	{
		Init,
		Progress,
		Complete,
		Error,
		None
	}
}
