/*
 * Filters catalogue entries with a C# expression and returns one page of the matches. Each entry
 * becomes a set of named variables (Type, Code, Name, meta field values and prices), and the
 * expression is evaluated against them. Entries whose evaluation fails or is not true are left
 * out. Paging runs after filtering, so totalCount is the number of matches.
 */
namespace RenleRa.InDesignIntegration.Expression {
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Text.RegularExpressions;
	using PELSALIA.Framework.Models.Services;
	using Expressions;

	public class ExpressionUtil
    {
        /// <summary>
        /// startPage is 1-based. A null or empty expression skips both filtering and paging and
        /// returns the same list with its full count.
        /// </summary>
        public List<Entry> FilterEntry(List<Entry> entries, string expression, int startPage, int pageSize, out int totalCount)
        {
            var result = new List<Entry>();
            if(!string.IsNullOrEmpty(expression))
            {
                for(int i=0; i < entries.Count(); i++)
                {
                    if(InvokeExpression(expression, entries[i]))
                    {
                        result.Add(entries[i]);
                    }
                }

                totalCount = result.Count();
                int pageSizeCopy = 0;
                // Example with 23 matches and pageSize 10: page 3 starts at 20, and since 23 is
                // below 30 it takes 23 - 20 = 3 entries. Page 4 starts at 30, which is past 23, so
                // it returns an empty list, still with a totalCount of 23. With exactly 20
                // matches, page 3 returns an empty list and keeps a totalCount of 20.
                if (totalCount < (startPage - 1) * pageSize)
                {
                    return new List<Entry>();
                }
                else if (totalCount >= startPage * pageSize)
                {
                    pageSizeCopy = pageSize;
                }
                else
                {
                    pageSizeCopy = totalCount - (startPage - 1) * pageSize;
                }

                var newResult = new Entry[pageSizeCopy];
                result.CopyTo((startPage - 1) * pageSize, newResult, 0, pageSizeCopy);

                return new List<Entry>(newResult);
            }

            totalCount = entries.Count();

            return entries;
        }

        private string RemoveSpecialCharacters(string input)
        {
            // Keeps only letters, digits, underscore and dot, so "en-US" becomes "enUS" inside
            // variable names.
            return Regex.Replace(input, "[^a-zA-Z0-9_.]+", "", RegexOptions.Compiled);
        }

        private bool InvokeExpression(string expressionString, Entry entry)
        {
            try
            {
                var expression = new DynamicExpression(expressionString, ExpressionLanguage.CSharp);
                // A new expression and context are built for each entry, and System.Convert is
                // imported for use inside the expression.
                ExpressionContext context = new ExpressionContext(new List<Import> { new Import(typeof(Convert)) });
                context.Variables.Add("Type", entry.EntryType);
                context.Variables.Add("Code", entry.Code);
                context.Variables.Add("Name", entry.Name);
                
                for (int i = 0; i < entry.MetaFields.Count; i++)
                {
                    var metaField = entry.MetaFields[i];
                    var valueCached = new Dictionary<string, string>();

                    for (int j=0; j < metaField.Data.Count; j++)
                    {
                        var data = metaField.Data[j];
                        var value = data.Value.Replace("\r", "");
                        value = value.Replace("\n", "");
                        // Line breaks are stripped first. Values of one field in the same language
                        // share a key and are joined newest first: Red then Blue for Color in en
                        // gives MColor_en = "Blue, Red".
                        var key = "M" + RemoveSpecialCharacters(metaField.Name + "_" + data.Language);
                        string cached;
                        if(valueCached.TryGetValue(key, out cached))
                        {
                            value = value + ", " + cached;
                            valueCached.Remove(key);
                        }

                        valueCached.Add(key, value);
                    }

                    foreach(string key in valueCached.Keys)
                    {
                        string value;
                        if (valueCached.TryGetValue(key, out value))
                        {
                            context.Variables.Add(key, value);
                        }
                    }
                }

                // An entry with no price in any enabled market has no Prices and gets no P or DP
                // variables.
                for (int i = 0; entry.Prices != null && i < entry.Prices.Count; i++)
                {
                    var priceValue = entry.Prices[i];
                    var marketId = "";
                    var priceType = "";
                    var price = "";
                    var salePrice = "";
                    for (int j= 0; j < priceValue.Properties.Count(); j++)
                    {
                        // The PriceType property supplies the last part of the variable name.
                        if (priceValue.Properties[j].Name == "PriceType")
                        {
                            priceType = priceValue.Properties[j].Value;
                        }
                        if (priceValue.Properties[j].Name == "MarketId")
                        {
                            marketId = priceValue.Properties[j].Value;
                        }
                        if (priceValue.Properties[j].Name == "Price")
                        {
                            price = priceValue.Properties[j].Value;
                        }
                        if (priceValue.Properties[j].Name == "DiscountPrice")
                        {
                            salePrice = priceValue.Properties[j].Value;
                        }
                    }

                    // A P variable needs PriceType, MarketId and Price all present. The price is
                    // parsed in the invariant culture it was written in and passed as a double. A
                    // later row with the same market and price type replaces the earlier one's value.
                    if (!string.IsNullOrEmpty(priceType) && !string.IsNullOrEmpty(marketId) && !string.IsNullOrEmpty(price))
                    {
                        context.Variables["P" + RemoveSpecialCharacters(marketId) + "_" + RemoveSpecialCharacters(priceType)] = Convert.ToDouble(decimal.Parse(price, CultureInfo.InvariantCulture));
                    }

                    // A DP variable is set for every price row and is 0 when there is no
                    // DiscountPrice.
                    context.Variables["DP" + RemoveSpecialCharacters(marketId) + "_" + RemoveSpecialCharacters(priceType)] = salePrice.Length > 0 ? Convert.ToDouble(salePrice, CultureInfo.InvariantCulture) : 0;
                }

                var result = expression.Invoke(context);
                return (bool)result;
            }
            catch
            {
                // Any failure, such as a parse error or a result that is not a bool, drops this
                // entry instead of stopping the whole filter.
                return false;
            }            
        }
    }
}
