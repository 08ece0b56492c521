/*
 * Key-value holder whose key is fixed at construction. Its value can be replaced through setValue,
 * which returns the previous value.
 */
namespace net
{
	namespace obteren
	{
		namespace util
		{
			public class Pair
			{
				private readonly object key;
				private object value;

				public virtual object getKey()
				{
					return key;
				}

				public virtual object getValue()
				{
					return value;
				}

				public Pair(object key, object value)
				{
					this.key = key;
					this.value = value;
				}

				/// <summary>
				/// Returns the replaced value, so callers can swap and inspect it in one call.
				/// </summary>
				public virtual object setValue(object value)
				{
					object old = this.value;
					this.value = value;
					return old;
				}
			}

		}
	}
}
