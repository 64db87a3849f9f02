/*
 * Tests for an in-app purchase plugin's editor build: its singleton and settings, its
 * level-filtered logger, the XML receipt parser and the text form of its result templates. Receipt
 * is a format string whose single placeholder takes the product type. Make reaches the templates'
 * non-public constructors through reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using IAPC.Metro;
using IAPC.Metro.Core;
using IAPC.Metro.Util;
using UnityEngine;
using Xunit;

public class Part004Tests
{
	const string Receipt =
		"<Receipt Version=\"1.0\" xmlns=\"http://schemas.microsoft.com/windows/2012/store/receipt\">" +
		"<ProductReceipt PurchasePrice=\"$0.99\" PurchaseDate=\"2014-03-01T12:30:00Z\" Id=\"r-1\" AppId=\"app-1\" ProductId=\"coins\"" +
		" ProductType=\"{0}\" PublisherUserId=\"user-1\" PublisherDeviceId=\"device-1\" MicrosoftProductId=\"mp-1\" MicrosoftAppId=\"ma-1\" />" +
		"</Receipt>";

	// The templates are made only inside the plugin.
	static T Make<T>(params object[] arguments)
	{
		// Passing NonPublic and Instance lets Activator choose a non-public constructor that
		// matches the argument types.
		return (T)Activator.CreateInstance(typeof(T), BindingFlags.NonPublic | BindingFlags.Instance, null, arguments, null);
	}

	[Fact]
	public void Plugin_is_made_once_from_settings_and_answers_inactive_and_none()
	{
		Engine.Reset();
		IAPCrossMetro plugin = IAPCrossMetro.Instance;
		// Instance returns the same object each time, and its creation writes a version line to
		// the log.
		Assert.Same(plugin, IAPCrossMetro.Instance);
		Assert.Contains("IAPCross Metro Editor Initialized. Version : 1.1.0 , Simulator: False", Engine.Log);
		Settings settings = Settings.Instance;
		Assert.NotNull(settings);
		Assert.False(settings.isSimulator);
		// Once a Settings instance exists, assigning another is expected to be ignored.
		Settings.Instance = ScriptableObject.CreateInstance<Settings>();
		Assert.Same(settings, Settings.Instance);

		// In the editor the plugin reports inactive, no trial, no licence and no products, with
		// default values for the app id and expiry.
		Assert.False(plugin.IsAppActive);
		Assert.False(plugin.IsAppTrial);
		Assert.False(plugin.IsProductLicenceActive("coins"));
		Assert.Null(plugin.GetProductByProductId("coins"));
		Assert.Empty(plugin.Products);
		Assert.Equal(Guid.Empty, plugin.AppID);
		Assert.Equal(DateTimeOffset.MinValue, plugin.AppExpirationDate);
	}

	[Theory]
	[InlineData(Logger.LOG_LEVELS.INFO, false, "info", "Warning: warning", "Error: error")]
	[InlineData(Logger.LOG_LEVELS.ERROR, false, "Error: error")]
	[InlineData(Logger.LOG_LEVELS.ERROR, true, "info", "Warning: warning", "Error: error")]
	public void Logger_writes_messages_at_or_above_its_level_or_when_forced(Logger.LOG_LEVELS level, bool force, params string[] logged)
	{
		Engine.Reset();
		Logger.LogLevel = level;
		// Messages below LogLevel are dropped unless forced, and warnings and errors get their
		// prefixes.
		Logger.Log("info", Logger.LOG_LEVELS.INFO, force);
		Logger.Log("warning", Logger.LOG_LEVELS.WARNING, force);
		Logger.Log("error", Logger.LOG_LEVELS.ERROR, force);
		// The exception is written at every level used here, after the other messages.
		Logger.LogException(new InvalidOperationException("boom"));
		// LogLevel is static, so it is put back to INFO for the tests that follow.
		Logger.LogLevel = Logger.LOG_LEVELS.INFO;
		Assert.Equal(new List<string>(logged) { "Exception: boom" }, Engine.Log);
	}

	[Fact]
	public void Receipt_parser_reads_every_attribute_of_the_product_receipt()
	{
		Engine.Reset();
		PurchaseTemplate.ReceiptParser receipt = new PurchaseTemplate.ReceiptParser(string.Format(Receipt, "Consumable"));
		Assert.Equal("$0.99", receipt.PurchasePrice);
		// The date is compared in UTC so the result doesn't depend on the machine's time zone.
		Assert.Equal(new DateTime(2014, 3, 1, 12, 30, 0), receipt.PurchaseDate.ToUniversalTime());
		Assert.Equal("r-1", receipt.Id);
		Assert.Equal("app-1", receipt.AppId);
		Assert.Equal("coins", receipt.ProductId);
		Assert.Equal(ProductTemplate.ProductTypes.Consumable, receipt.ProductType);
		Assert.Equal("user-1", receipt.PublisherUserId);
		Assert.Equal("device-1", receipt.PublisherDeviceId);
		Assert.Equal("mp-1", receipt.MicrosoftProductId);
		Assert.Equal("ma-1", receipt.MicrosoftAppId);
	}

	[Theory]
	[InlineData("Durable", ProductTemplate.ProductTypes.Durable)]
	[InlineData("durable", ProductTemplate.ProductTypes.Unknown)]
	public void Receipt_parser_knows_durable_and_consumable_only(string type, ProductTemplate.ProductTypes expected)
	{
		Engine.Reset();
		// Type names match case-sensitively, so lowercase "durable" parses to Unknown.
		Assert.Equal(expected, new PurchaseTemplate.ReceiptParser(string.Format(Receipt, type)).ProductType);
	}

	[Fact]
	public void Purchase_without_a_receipt_parses_to_defaults()
	{
		Engine.Reset();
		// A null receipt gives default values: a null id, DateTime.MinValue and the Unknown type.
		PurchaseTemplate.ReceiptParser receipt = Make<PurchaseTemplate>("coins", null, null).ParsedReceipt;
		Assert.Null(receipt.ProductId);
		Assert.Equal(DateTime.MinValue, receipt.PurchaseDate);
		Assert.Equal(ProductTemplate.ProductTypes.Unknown, receipt.ProductType);
	}

	[Fact]
	public void Templates_print_their_fields_with_blanks_for_missing_values()
	{
		Engine.Reset();
		string n = Environment.NewLine;
		string product = "FormattedPrice : " + n + "Name : " + n + "ProductId : " + n + "IsActive : False" + n;
		Assert.Equal(product, new ProductTemplate().ToString());
		// With no error, a purchase reads as success with Status Succeeded, and its transaction id
		// is the default Guid.
		Assert.Equal("IsSuccess : True" + n + "Error : " + n + "ProductId : coins" + n + "Receipt : " + n + "Status : Succeeded" + n +
			"OfferId : " + n + "TransactionId : 00000000-0000-0000-0000-000000000000" + n,
			Make<PurchaseTemplate>("coins", null, "").ToString());
		// With no products, the list prints "No products Found" after the header.
		Assert.Equal("IsSuccess : False" + n + "Error : no store" + n + "Products : " + n + "No products Found" + n,
			Make<LoadCompleteTemplate>(null, "no store").ToString());
		Dictionary<string, ProductTemplate> products = new Dictionary<string, ProductTemplate> { { "coins", new ProductTemplate() } };
		// Each product prints in KeyValuePair's "[key, value]" form, with the product's own lines
		// inside it.
		Assert.Equal("IsSuccess : True" + n + "Error : " + n + "Products : " + n + "[coins, " + product + "]" + n,
			Make<LoadCompleteTemplate>(products, null).ToString());
	}
}
