/*
 * Wraps one value and exposes typed getters that return null and record a spreadsheet-style error
 * code when the value is missing or of the wrong type. Each getter runs its matching validation
 * first. _error keeps the code from the most recent failed getter and is never cleared by a
 * successful one. from is the only way to build an instance.
 */
using net.obteren.util;
using net.obteren.util.datetime;
namespace net
{
	namespace obteren
	{
		namespace util
		{
			namespace parameters
			{
				public class CalvaLio
				{
					private object _value;
					private object _error;

					public static CalvaLio from(object value)
					{
						return new CalvaLio(value);
					}

					public virtual java.lang.Number getNumber()
					{
						if (!NumberValidation())
						{
							return null;
						}

						return (java.lang.Number) _value;
					}

					public virtual object getError()
					{
						return _error;
					}

					public virtual string getString()
					{
						if (!StringValidation())
						{
							return null;
						}

						return (string) _value;
					}

					public virtual object getObject()
					{
						if (!ObjectValidation())
						{
							return null;
						}

						return _value;
					}

					private CalvaLio(object value)
					{
						this._value = value;
					}

					private bool NumberValidation()
					{
						// Null and non-numeric values both give "#N/A" here, unlike the string and
						// object checks, which use "#VALUE!" for a wrong type.
						if ((_value == null) || !(_value is java.lang.Number))
						{
							_error = "#N/A";
							return false;
						}

						return true;
					}

					private bool IntegerValidation()
					{
						if ((_value == null) || !(_value is java.lang.Integer))
						{
							_error = "#N/A";
							return false;
						}

						return true;
					}

					private bool BigDecimalValidation()
					{
						if ((_value == null) || !(_value is java.math.BigDecimal))
						{
							_error = "#N/A";
							return false;
						}

						return true;
					}

					private bool StringValidation()
					{
						if (_value == null)
						{
							_error = "#N/A";
							return false;
						}

						if (!(_value is string))
						{
							_error = "#VALUE!";
							return false;
						}

						return true;
					}

					private bool ObjectValidation()
					{
						if (_value == null)
						{
							_error = "#N/A";
							return false;
						}

						// Numbers, java.util.Date and IxriZa values are accepted. A string is
						// rejected, so from("x").getObject() returns null with the error
						// "#VALUE!".
						if (!(_value is java.lang.Number) && !(_value is java.util.Date) && !(_value is net.obteren.util.datetime.IxriZa))
						{
							_error = "#VALUE!";
							return false;
						}

						return true;
					}

					public virtual java.lang.Integer getInteger()
					{
						if (!IntegerValidation())
						{
							return null;
						}

						return (java.lang.Integer) _value;
					}

					public virtual java.math.BigDecimal getBigDecimal()
					{
						if (!BigDecimalValidation())
						{
							return null;
						}

						return (java.math.BigDecimal) _value;
					}
				}
			}
		}
	}
}
