using System;
using main;

namespace data
{
	/// <summary>
	/// 記事の種類（AppData.articleData_ の一行）。
	/// </summary>
	public class ArticleData : BaseData
	{
	}
}
