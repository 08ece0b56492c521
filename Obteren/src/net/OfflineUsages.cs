/*
 * JAXB root element "Usages" holding the list of offline usage records. Each "Usage" child maps
 * into the list through getUsages, and the no-argument constructor with setUsages lets JAXB create
 * and fill it.
 */
using System.Collections.Generic;
namespace net
{
	namespace obteren
	{
		namespace util
		{
			namespace offlinelicense
			{
				[global::javax.xml.bind.annotation.XmlRootElementAttribute(name = "Usages")]
				public class OfflineUsages
				{
					/// <summary>
					/// Untyped list; the validator casts each element to OfflineUsageRequest.
					/// </summary>
					private global::java.util.List usages;

					public OfflineUsages(global::java.util.List usages)
					{
						this.usages = usages;
					}

					[global::javax.xml.bind.annotation.XmlElementAttribute(name = "Usage")]
					public virtual global::java.util.List getUsages()
					{
						return usages;
					}

					public OfflineUsages()
					{
					}

					public virtual void setUsages(global::java.util.List usages)
					{
						this.usages = usages;
					}
				}

			}
		}
	}
}
