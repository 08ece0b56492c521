// Replacement for iText 5 (com.itextpdf.text.pdf.RadioCheckField) over iTextSharp.LGPLv2.Core: a check box of the
// form, with its appearances (on and off).

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class RadioCheckField : java.lang.Object
	{
		private readonly I.RadioCheckField field;

		public RadioCheckField(PdfWriter writer, Rectangle box, string fieldName, string onValue)
		{
			field = new I.RadioCheckField(writer.writer, box.rect, fieldName, onValue);
		}

		/// <summary>The mark drawn when checked (one of the TYPE_ shapes).</summary>
		public virtual void setCheckType(int checkType)
		{
			field.CheckType = checkType;
		}

		/// <summary>The mark drawn when checked, as text in the field's font.</summary>
		public virtual void setText(string text)
		{
			field.Text = text;
		}

		public virtual void setFont(BaseFont font)
		{
			field.Font = font == null ? null : font.font;
		}

		public virtual void setBorderWidth(float width)
		{
			field.BorderWidth = width;
		}

		public virtual void setBorderColor(BaseColor color)
		{
			field.BorderColor = BaseColor.of(color);
		}

		public virtual void setTextColor(BaseColor color)
		{
			field.TextColor = BaseColor.of(color);
		}

		public virtual void setBackgroundColor(BaseColor color)
		{
			field.BackgroundColor = BaseColor.of(color);
		}

		public virtual void setChecked(bool isChecked)
		{
			field.Checked = isChecked;
		}

		public virtual void setOptions(int options)
		{
			field.Options = options;
		}

		public virtual PdfFormField getCheckField()
		{
			return new PdfFormField(TextField.form(() => field.CheckField));
		}
	}
}
