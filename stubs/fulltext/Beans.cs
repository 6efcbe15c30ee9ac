// Stands in for the full-text search server's SOAP types (namespace http://webservices.search.example):
// the beans the plug-in's FullTextSearchService proxy sends and reads, under the same SOAP type names.
using System.Xml.Serialization;

namespace fulltext
{
	[SoapType("SearchResultsBean", Service.TYPES_NS)]
	public class SearchResultsBean
	{
		public SearchResultBean[] results;
		public int totalHits;
	}

	[SoapType("SearchResultBean", Service.TYPES_NS)]
	public class SearchResultBean
	{
		public string description;
		public string displayName;
		public string objectId;
		public SearchResultPropertyBean[] properties;
		public double score;
		public string serverId;
		public string typeId;
		public string typeName;
	}

	[SoapType("SearchResultPropertyBean", Service.TYPES_NS)]
	public class SearchResultPropertyBean
	{
		public string name;
		public string value;

		public SearchResultPropertyBean()
		{
		}

		public SearchResultPropertyBean(string name, string value)
		{
			this.name = name;
			this.value = value;
		}
	}

	[SoapType("Filter", Service.TYPES_NS)]
	public class FilterBean
	{
		public string[] nativeTypes;
		public string[] servers;
		public bool tipsOnly;
	}

	[SoapType("NativeTypeBean", Service.TYPES_NS)]
	public class NativeTypeBean
	{
		public string id;
		public string name;
	}
}
