// Replacement for iText 5 (com.itextpdf.text.pdf.TextField) over iTextSharp.LGPLv2.Core: a text field or a combo
// box of the form, with its appearance.

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class TextField : java.lang.Object
	{
		private readonly I.TextField field;
		private readonly PdfWriter writer;

		public TextField(PdfWriter writer, Rectangle box, string fieldName)
		{
			this.writer = writer;
			field = new I.TextField(writer.writer, box.rect, fieldName);
		}

		public virtual void setAlignment(int alignment)
		{
			field.Alignment = alignment;
		}

		public virtual void setFontSize(float size)
		{
			field.FontSize = size;
		}

		public virtual void setText(string text)
		{
			field.Text = text;
		}

		public virtual void setDefaultText(string text)
		{
			field.DefaultText = text;
		}

		/// <summary>The field flags (read-only, multi-line...); each call replaces the last.</summary>
		public virtual void setOptions(int options)
		{
			field.Options = options;
		}

		public virtual void setChoices(string[] choices)
		{
			field.Choices = choices;
		}

		public virtual void setChoiceSelection(int selection)
		{
			field.ChoiceSelection = selection;
		}

		public virtual PdfFormField getTextField()
		{
			return new PdfFormField(form(() => field.GetTextField()));
		}

		public virtual PdfFormField getComboField()
		{
			return new PdfFormField(form(() => field.GetComboField()));
		}

		internal static I.PdfFormField form(global::System.Func<I.PdfFormField> make)
		{
			try
			{
				return make();
			}
			catch (iTextSharp.text.DocumentException e)
			{
				throw new DocumentException(e.Message);
			}
			catch (global::System.IO.IOException e)
			{
				throw new java.io.IOException(e.Message, e);
			}
		}
	}
}
