using System;
using System.Runtime.InteropServices;

namespace PdfSharp
{
	/// <summary>
	/// The exception that is thrown when an error occurs in PDFsharp or one of its classes.
	/// </summary>
	[ComVisible(false)]
	public class PdfSharpException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the PdfSharpException class.
		/// </summary>
		public PdfSharpException()
		{}

		/// <summary>
		/// Initializes a new instance of the PdfSharpException class with a specified
		/// error message.
		/// </summary>
		public PdfSharpException(string message) : base(message)
		{}

		/// <summary>
		/// Initializes a new instance of the PdfSharpException class with a specified
		/// error message and a reference to the inner exception that is the cause of
		/// this exception.
		/// </summary>
		public PdfSharpException(string message, Exception innerException) : base(message, innerException)
		{}
	}
}
