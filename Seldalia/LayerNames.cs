using System;
using IxroVio.Patterns;

namespace Seldalia
{
	internal class LayerNames
	{
		/// <summary>
		/// Metoda zwraca unikatową nazwę dla danego prefiksu.
		/// Jeżeli wzór Pattern jest pusty (= null), to zwracany jest ciąg &lt;Prefix&gt; 1.
		/// Jeżeli wzór nie jest pusty, to zwracana jest liczba num taka, że nie istnieje warstwa o nazwie &lt;Prefix&gt; &lt;num&gt; we wskazanym wzorze.
		/// num jest kolejną liczbą naturalną, zaczynając od 1.
		/// </summary>
		public static string GetUniqueLayerName(string Prefix, Pattern Pattern)
		{
			// Numbers start at 1 and rise until no layer has that name. With "Layer 1" and "Layer
			// 2" present, this returns "Layer 3". Trim handles an empty prefix.
			int num = 1;
			string LayerName = Prefix + " " + num.ToString();
			LayerName = LayerName.Trim();
			if (Pattern != null)
			{
				while (Pattern.Layers.GetByName(LayerName) != -1)
				{
          num++;
          LayerName = Prefix + " " + num.ToString();
          LayerName = LayerName.Trim();
				}
			}

      return LayerName;
		}
	}
}
