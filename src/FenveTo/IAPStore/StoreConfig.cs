using System;
using System.Collections.Generic;

//The store's coin packs as the server's store_config_rpc.get_config sends them
[Serializable]
public class StoreConfig
{
	public List<Product> product;

	[Serializable]
	public class Product
	{
		public string name;
		public int reward;
		public string product_id;
	}
}
