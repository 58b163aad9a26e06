/*
 * Reads and writes index-revolution analysis conditions as one XML file per condition name, kept
 * in a directory given at construction. LoadCondition maps a name to '<name>.xml', parses it and
 * passes the document to GetCondition, which binds the prefix 'inv' to the root's namespace and
 * runs one Load method per section. Each section loader reads the shared Use and Title elements,
 * then numbered child elements whose attributes become condition objects. Save writes the same
 * element names, attributes and No numbers, so a saved file loads back. Parse failures are wrapped
 * in ConfigurationErrorsException; without a directory, load and save throw
 * InvalidOperationException.
 */
using System;
using System.Text;

using jp.co.lordario.Dratanor;


using System.IO;
using System.Xml;
using System.Configuration;

namespace jp.co.lordario.Dratanor.IndexRevolution
{
	/// <summary>
	/// 分析条件の出力およびインスタンスを生成するクラス
	/// </summary>
	/// <remarks>
	/// XMLファイルに分析条件を出力します。
	/// </remarks>
	public class AnalysisConditionFactoryXml : AnalysisConditionFactoryBase
	{
		/// <summary>
		/// CreateFileName appends this to the condition name; for example, 'Std' becomes 'Std.xml'.
		/// </summary>
		private const string FILE_EXTENSION = ".xml";

		/// <summary>
		/// Null when the parameterless constructor is used; GetFileName checks this before any load
		/// or save.
		/// </summary>
		private string _directoryPath;

		/// <summary>
		/// ファイルが保存されているディレクトリを指定して、
		/// <see cref="AnalysisConditionFactoryXml"/> の新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="dataDirectory">ファイルが保存されているディレクトリへのパス。</param>
		/// <exception cref="ArgumentNullException"><paramref name="dataDirectory"/> が null です。</exception>
		/// <exception cref="ArgumentException"><paramref name="dataDirectory"/> は空の文字列です。</exception>
		public AnalysisConditionFactoryXml( string dataDirectory )
		{
			// Null and empty are both rejected, so a non-null _directoryPath is never empty.
			if( dataDirectory == null )
			{
				throw new ArgumentNullException( "dataDirectory" );
			}
			if( dataDirectory.Length == 0 )
			{
				throw new ArgumentException( "param is empty", "dataDirectory" );
			}
			_directoryPath = dataDirectory;
		}

		/// <summary>
		/// <see cref="AnalysisConditionFactoryXml"/> の新しいインスタンスを初期化します。
		/// </summary>
		public AnalysisConditionFactoryXml() : base() { }

		/// <summary>
		/// Builds the absolute path for a condition from the directory and CreateFileName's result.
		/// Path.GetFullPath resolves a relative directory against the current directory, so
		/// directory 'data' and name 'Std' give the full path of 'Std.xml' inside 'data'.
		/// </summary>
		private string GetFileName( string conditionName )
		{
			if( _directoryPath == null )
			{
				throw new InvalidOperationException( "ディレクトリが指定されていないため、この操作はできません。" );
			}
			// CreateFileName throws for a null or empty name before any path is built.
			return Path.GetFullPath( Path.Combine( _directoryPath, CreateFileName( conditionName ) ) );
		}

		/// <summary>
		/// Copies the Use flag and the Title text that every section shares into the condition. A
		/// missing element throws ConfigurationErrorsException carrying the section node, and the
		/// calling Load method's catch wraps it once more.
		/// </summary>
		private void FillCommonInfo( XmlNode sectionNode, XmlNamespaceManager ns, IndexRevolutionConditionBase condition )
		{

			if( sectionNode == null )
			{
				throw new ArgumentNullException( "sectionNode" );
			}
			if( condition == null )
			{
				throw new ArgumentNullException( "condition" );
			}
			if( ns == null )
			{
				throw new ArgumentNullException( "ns" );
			}

			XmlNode node = sectionNode.SelectSingleNode( "inv:Use", ns );
			if( node == null )
			{
				throw new ConfigurationErrorsException( "Use要素が見つかりません。", sectionNode );
			}
			// XmlConvert.ToBoolean accepts only 'true', 'false', '1' and '0', so a value such as
			// 'True' throws here.
			condition.Use = XmlConvert.ToBoolean( node.InnerText );

			node = sectionNode.SelectSingleNode( "inv:Title", ns );
			if( node == null )
			{
				throw new ConfigurationErrorsException( "Title要素が見つかりません。", sectionNode );
			}
			// Title is taken as raw inner text with no trimming, so whitespace in the file is kept
			// in Name.
			condition.Name = node.InnerText;
		}

		/// <summary>
		/// 指定した条件名の指標革命条件情報を読み込みます。 
		/// </summary>
		/// <param name="conditionName">読み込む条件の名前。</param>
		/// <returns><see cref="IndexRevolutionCondition"/> 。</returns>
		/// <exception cref="FileNotFoundException"><paramref name="conditionName"/> で指定された条件が存在しません。</exception>
		/// <exception cref="ConfigurationErrorsException">ファイルを読み込めません。または、指標革命条件設定ファイルの形式が不正です。</exception>
		protected override IndexRevolutionCondition LoadCondition( string conditionName )
		{
			// The existence check sits outside the try block, so a missing file reaches the caller
			// as FileNotFoundException and is not wrapped.
			string fileName = GetFileName( conditionName );
			if( ! File.Exists( fileName ) )
			{
				throw new FileNotFoundException( "指定された条件設定ファイルが見つかりません。", fileName );
			}
			try
			{
				XmlDocument document = new XmlDocument();
				// With no resolver, the document does not fetch external DTDs or entities that the
				// file refers to.
				document.XmlResolver = null;
				document.Load( fileName );
				IndexRevolutionCondition condition = GetCondition( document );
				// The root's ConditionName attribute must equal the requested name exactly under
				// case-sensitive ordinal comparison; a file named Std.xml whose root says 'std' is
				// rejected.
				if( conditionName != condition.ConditionName )
				{
					throw new ConfigurationErrorsException( "指定された条件名が一致しません。" );
				}
				return condition;
			}
			catch( Exception e )
			{
				// Every failure inside the try ends up as the inner exception of this one,
				// including the name mismatch above and the ConfigurationErrorsException from
				// GetCondition, so callers see one exception type for a bad file.
				throw new ConfigurationErrorsException( "指標革命条件設定ファイルを読み込めないか、または形式が正しくありません。", e );
			}
		}

		/// <summary>
		/// Reads the ActiveBuy1 section: Use and Title, then DoubleIntType No=1 into Con1 and
		/// Double1Type No=2 into Con2. A missing child element or attribute causes a
		/// NullReferenceException inside the try, which the catch wraps together with the section
		/// node.
		/// </summary>
		private ActiveBuyCondition1 LoadActiveBuy1( XmlElement root, XmlNamespaceManager ns )
		{
			XmlNode activeBuyNode = root.SelectSingleNode( "inv:ActiveBuy1", ns );
			if( activeBuyNode == null )
			{
				throw new ConfigurationErrorsException( "ActiveBuy1が設定ファイルに見つかりません。" );
			}

			try
			{
				ActiveBuyCondition1 condition1 = new ActiveBuyCondition1();
				FillCommonInfo( activeBuyNode, ns, condition1 );

				XmlNode node1 = activeBuyNode.SelectSingleNode( "inv:DoubleIntType[@No='1']", ns );
				// XmlConvert parses invariant formats regardless of the current culture, so
				// DoubleValue '1.5' reads as 1.5 even where the culture uses a comma as the
				// decimal separator.
				condition1.Con1 = new DoubleIntCondition( XmlConvert.ToBoolean( node1.Attributes[ "Use" ].Value )
					, XmlConvert.ToDouble( node1.Attributes[ "DoubleValue" ].Value )
					, XmlConvert.ToInt32( node1.Attributes[ "IntValue" ].Value ) );

				node1 = activeBuyNode.SelectSingleNode( "inv:Double1Type[@No='2']", ns );
				condition1.Con2 = new Double1Condition( XmlConvert.ToBoolean( node1.Attributes[ "Use" ].Value )
					, XmlConvert.ToDouble( node1.Attributes[ "DoubleValue" ].Value ) );

				return condition1;
			}
			catch( Exception e )
			{
				throw new ConfigurationErrorsException( "ActiveBuy1の条件取得中にエラーが発生しました。", e, activeBuyNode );
			}
		}

		/// <summary>
		/// Same pattern as LoadActiveBuy1, except that Con1 is a Double2Type read from the
		/// DoubleValue1 and DoubleValue2 attributes.
		/// </summary>
		private ActiveBuyCondition2 LoadActiveBuy2( XmlElement root, XmlNamespaceManager ns )
		{
			XmlNode activeBuy2Section = root.SelectSingleNode( "inv:ActiveBuy2", ns );
			if( activeBuy2Section == null )
			{
				throw new ConfigurationErrorsException( "ActiveBuy2が設定ファイルに見つかりません。" );
			}

			try
			{
				ActiveBuyCondition2 con = new ActiveBuyCondition2();
				FillCommonInfo( activeBuy2Section, ns, con );

				// The element name and the No value must both match what Save writes for this
				// section, or SelectSingleNode returns null.
				XmlNode node = activeBuy2Section.SelectSingleNode( "inv:Double2Type[@No='1']", ns );
				con.Con1 = new Double2Condition( XmlConvert.ToBoolean( node.Attributes[ "Use" ].Value )
					, XmlConvert.ToDouble( node.Attributes[ "DoubleValue1" ].Value )
					, XmlConvert.ToDouble( node.Attributes[ "DoubleValue2" ].Value ) );

				node = activeBuy2Section.SelectSingleNode( "inv:Double1Type[@No='2']", ns );
				con.Con2 = new Double1Condition( XmlConvert.ToBoolean( node.Attributes[ "Use" ].Value )
					, XmlConvert.ToDouble( node.Attributes[ "DoubleValue" ].Value ) );

				return con;
			}
			catch( Exception e )
			{
				throw new ConfigurationErrorsException( "ActiveBuy2の条件取得中にエラーが発生しました。", e, activeBuy2Section );
			}
		}

		/// <summary>
		/// ReverseBuy uses the same layout as ActiveBuy1: DoubleIntType No=1 and Double1Type No=2.
		/// </summary>
		private ReverseBuyCondition LoadReverseBuy( XmlElement root, XmlNamespaceManager ns )
		{

			XmlNode reverseBuyNode = root.SelectSingleNode( "inv:ReverseBuy", ns );
			if( reverseBuyNode == null )
			{
				throw new ConfigurationErrorsException( "ReverseBuyが設定ファイルに見つかりません。" );
			}
			try
			{
				ReverseBuyCondition condition = new ReverseBuyCondition();
				FillCommonInfo( reverseBuyNode, ns, condition );

				XmlNode node1 = reverseBuyNode.SelectSingleNode( "inv:DoubleIntType[@No='1']", ns );
				condition.Con1 = new DoubleIntCondition( XmlConvert.ToBoolean( node1.Attributes[ "Use" ].Value )
					, XmlConvert.ToDouble( node1.Attributes[ "DoubleValue" ].Value )
					, XmlConvert.ToInt32( node1.Attributes[ "IntValue" ].Value ) );

				node1 = reverseBuyNode.SelectSingleNode( "inv:Double1Type[@No='2']", ns );
				condition.Con2 = new Double1Condition( XmlConvert.ToBoolean( node1.Attributes[ "Use" ].Value )
					, XmlConvert.ToDouble( node1.Attributes[ "DoubleValue" ].Value ) );

				return condition;
			}
			catch( Exception e )
			{
				throw new ConfigurationErrorsException( "ReverseBuyの条件取得中にエラーが発生しました。", e, reverseBuyNode );
			}
		}

		/// <summary>
		/// DefectBuy has three numbered parts, Double2Type No=1, Double1Type No=2 and DoubleIntType
		/// No=3, matching the three WriteCondition calls for it in Save.
		/// </summary>
		private DefectBuyCondition LoadDefectBuy( XmlElement root, XmlNamespaceManager ns )
		{
			XmlNode defectBuyNode = root.SelectSingleNode( "inv:DefectBuy", ns );
			if( defectBuyNode == null )
			{
				throw new ConfigurationErrorsException( "DefectBuyが設定ファイルに見つかりません。" );
			}
			try
			{
				DefectBuyCondition condition = new DefectBuyCondition();
				FillCommonInfo( defectBuyNode, ns, condition );
				XmlNode node = defectBuyNode.SelectSingleNode( "inv:Double2Type[@No='1']", ns );
				condition.Con1 = new Double2Condition( XmlConvert.ToBoolean( node.Attributes[ "Use" ].Value )
					, XmlConvert.ToDouble( node.Attributes[ "DoubleValue1" ].Value )
					, XmlConvert.ToDouble( node.Attributes[ "DoubleValue2" ].Value ) );

				node = defectBuyNode.SelectSingleNode( "inv:Double1Type[@No='2']", ns );
				condition.Con2 = new Double1Condition( XmlConvert.ToBoolean( node.Attributes[ "Use" ].Value )
					, XmlConvert.ToDouble( node.Attributes[ "DoubleValue" ].Value ) );

				// The third part reuses the DoubleIntType attribute set: Use, DoubleValue and
				// IntValue.
				node = defectBuyNode.SelectSingleNode( "inv:DoubleIntType[@No='3']", ns );
				condition.Con3 = new DoubleIntCondition( XmlConvert.ToBoolean( node.Attributes[ "Use" ].Value )
					, XmlConvert.ToDouble( node.Attributes[ "DoubleValue" ].Value )
					, XmlConvert.ToInt32( node.Attributes[ "IntValue" ].Value ) );
				return condition;
			}
			catch( Exception e )
			{
				throw new ConfigurationErrorsException( "DefectBuyの条件取得中にエラーが発生しました。", e, defectBuyNode );
			}
		}

		/// <summary>
		/// ReadyToGo has two Double1Type parts and one NoValueType part.
		/// </summary>
		private ReadyToGoCondition LoadReadyToGo( XmlElement root, XmlNamespaceManager ns )
		{
			XmlNode readyToGoNode = root.SelectSingleNode( "inv:ReadyToGo", ns );
			if( readyToGoNode == null )
			{
				throw new ConfigurationErrorsException( "ReadyToGoが設定ファイルに見つかりません。" );
			}

			try
			{
				ReadyToGoCondition condition = new ReadyToGoCondition();
				// Use and Title are read directly rather than through FillCommonInfo. A missing
				// element therefore surfaces as a NullReferenceException wrapped by the catch
				// below, without FillCommonInfo's specific message.
				condition.Use = XmlConvert.ToBoolean( readyToGoNode.SelectSingleNode( "inv:Use", ns ).InnerText );
				condition.Name = readyToGoNode.SelectSingleNode( "inv:Title", ns ).InnerText;
				XmlNode node = readyToGoNode.SelectSingleNode( "inv:Double1Type[@No='1']", ns );
				condition.Con1 = new Double1Condition( XmlConvert.ToBoolean( node.Attributes[ "Use" ].Value )
					, XmlConvert.ToDouble( node.Attributes[ "DoubleValue" ].Value ) );

				node = readyToGoNode.SelectSingleNode( "inv:Double1Type[@No='2']", ns );
				condition.Con2 = new Double1Condition( XmlConvert.ToBoolean( node.Attributes[ "Use" ].Value )
					, XmlConvert.ToDouble( node.Attributes[ "DoubleValue" ].Value ) );

				// The third part is a NoValueType, which carries only a Use attribute.
				node = readyToGoNode.SelectSingleNode( "inv:NoValueType[@No='3']", ns );
				condition.Con3 = new NoValueCondition( XmlConvert.ToBoolean( node.Attributes[ "Use" ].Value ) );
				return condition;
			}
			catch( Exception e )
			{
				throw new ConfigurationErrorsException( "ReadyToGoの条件取得中にエラーが発生しました。", e, readyToGoNode );
			}
		}

		/// <summary>
		/// SuddenRiseBuy has a Double2Type No=1 followed by two Double1Type elements that only
		/// their No values, 2 and 3, tell apart.
		/// </summary>
		private SuddenRiseBuyCondition LoadSuddenRiseBuy( XmlElement root, XmlNamespaceManager ns )
		{
			XmlNode suddenBuySection = root.SelectSingleNode( "inv:SuddenRiseBuy", ns );
			if( suddenBuySection == null )
			{
				throw new ConfigurationErrorsException( "SuddenRiseBuyが設定ファイルに見つかりません。" );
			}
			try
			{
				SuddenRiseBuyCondition condition = new SuddenRiseBuyCondition();
				FillCommonInfo( suddenBuySection, ns, condition );

				XmlNode node = suddenBuySection.SelectSingleNode( "inv:Double2Type[@No='1']", ns );
				condition.Con1 = new Double2Condition( XmlConvert.ToBoolean( node.Attributes[ "Use" ].Value )
					, XmlConvert.ToDouble( node.Attributes[ "DoubleValue1" ].Value )
					, XmlConvert.ToDouble( node.Attributes[ "DoubleValue2" ].Value ) );

				node = suddenBuySection.SelectSingleNode( "inv:Double1Type[@No='2']", ns );
				condition.Con2 = new Double1Condition( XmlConvert.ToBoolean( node.Attributes[ "Use" ].Value )
					, XmlConvert.ToDouble( node.Attributes[ "DoubleValue" ].Value ) );

				// The No predicate separates this element from the previous one of the same type;
				// without it, SelectSingleNode would return the first Double1Type again.
				node = suddenBuySection.SelectSingleNode( "inv:Double1Type[@No='3']", ns );
				condition.Con3 = new Double1Condition( XmlConvert.ToBoolean( node.Attributes[ "Use" ].Value )
					, XmlConvert.ToDouble( node.Attributes[ "DoubleValue" ].Value ) );
				return condition;
			}
			catch( Exception e )
			{
				throw new ConfigurationErrorsException( "SuddenRiseBuyの条件取得中にエラーが発生しました。", e, suddenBuySection );
			}
		}

		/// <summary>
		/// SuddenFallSel shares the ActiveBuy1 layout: DoubleIntType No=1 and Double1Type No=2.
		/// </summary>
		private SuddenFallSelCondition LoadSuddenFallSel( XmlElement root, XmlNamespaceManager ns )
		{

			XmlNode suddenSelSection = root.SelectSingleNode( "inv:SuddenFallSel", ns );
			if( suddenSelSection == null )
			{
				throw new ConfigurationErrorsException( "SuddenFallSelが設定ファイルに見つかりません。" );
			}
			try
			{
				SuddenFallSelCondition condition = new SuddenFallSelCondition();
				FillCommonInfo( suddenSelSection, ns, condition );

				XmlNode node = suddenSelSection.SelectSingleNode( "inv:DoubleIntType[@No='1']", ns );
				condition.Con1 = new DoubleIntCondition( XmlConvert.ToBoolean( node.Attributes[ "Use" ].Value )
					, XmlConvert.ToDouble( node.Attributes[ "DoubleValue" ].Value )
					, XmlConvert.ToInt32( node.Attributes[ "IntValue" ].Value ) );

				node = suddenSelSection.SelectSingleNode( "inv:Double1Type[@No='2']", ns );
				condition.Con2 = new Double1Condition( XmlConvert.ToBoolean( node.Attributes[ "Use" ].Value )
					, XmlConvert.ToDouble( node.Attributes[ "DoubleValue" ].Value ) );
				return condition;
			}
			catch( Exception e )
			{
				throw new ConfigurationErrorsException( "SuddenFallSelの条件取得中にエラーが発生しました。", e, suddenSelSection );
			}
		}

		/// <summary>
		/// ReverseSel uses the same two-part layout as SuddenFallSel.
		/// </summary>
		private ReverseSelCondition LoadReverseSel( XmlElement root, XmlNamespaceManager ns )
		{

			XmlNode reverseSelSection = root.SelectSingleNode( "inv:ReverseSel", ns );
			if( reverseSelSection == null )
			{
				throw new ConfigurationErrorsException( "ReverseSelが設定ファイルに見つかりません。" );
			}
			try
			{
				ReverseSelCondition condition = new ReverseSelCondition();
				FillCommonInfo( reverseSelSection, ns, condition );

				XmlNode node = reverseSelSection.SelectSingleNode( "inv:DoubleIntType[@No='1']", ns );
				condition.Con1 = new DoubleIntCondition( XmlConvert.ToBoolean( node.Attributes[ "Use" ].Value )
					, XmlConvert.ToDouble( node.Attributes[ "DoubleValue" ].Value )
					, XmlConvert.ToInt32( node.Attributes[ "IntValue" ].Value ) );

				node = reverseSelSection.SelectSingleNode( "inv:Double1Type[@No='2']", ns );
				condition.Con2 = new Double1Condition( XmlConvert.ToBoolean( node.Attributes[ "Use" ].Value )
					, XmlConvert.ToDouble( node.Attributes[ "DoubleValue" ].Value ) );

				return condition;
			}
			catch( Exception e )
			{
				throw new ConfigurationErrorsException( "ReverseSelの条件取得中にエラーが発生しました。", e, reverseSelSection );
			}
		}

		/// <summary>
		/// AnalysisConditionDataSetファイルから指標革命条件情報を読み込みます。
		/// </summary>
		/// <param name="doc">AnalysisConditionDataSetファイルを読み込んだXmlDocument。</param>
		/// <returns><see cref="IndexRevolutionCondition"/>。</returns>
		/// <exception cref="ArgumentNullException"><paramref name="doc"/> が null です。</exception>
		/// <exception cref="ConfigurationErrorsException">条件を読み込めませんでした。</exception>
		public IndexRevolutionCondition GetCondition( XmlDocument doc )
		{
			// GetCondition is public and accepts any loaded document; only LoadCondition also
			// checks the stored name against the requested one.
			if( doc == null )
			{
				throw new ArgumentNullException( "doc" );
			}
			try
			{

				XmlNamespaceManager ns = new XmlNamespaceManager( doc.NameTable );
				// The 'inv' prefix is bound to the root element's namespace, so the queries match
				// the unprefixed child elements that Save writes under its default namespace.
				ns.AddNamespace( "inv", doc.DocumentElement.NamespaceURI );

				XmlElement rootElement = doc.DocumentElement;

				// Sections load in initializer order, and the first failing one stops the rest. A
				// missing ConditionName attribute on the root fails with a NullReferenceException,
				// which the catch wraps.
				return new IndexRevolutionCondition()
				{
					ConditionName = rootElement.Attributes[ "ConditionName" ].Value
					, _activeBuy1 = LoadActiveBuy1( rootElement, ns )
					, _activeBuy2 = LoadActiveBuy2( rootElement, ns )
					, _defectBuy = LoadDefectBuy( rootElement, ns )
					, _readyToGo = LoadReadyToGo( rootElement, ns )
					, _reverseBuy = LoadReverseBuy( rootElement, ns )
					, _reverseSel = LoadReverseSel( rootElement, ns )
					, _suddenFall = LoadSuddenFallSel( rootElement, ns )
					, _suddenRise = LoadSuddenRiseBuy( rootElement, ns )
				};
			}
			catch( Exception e )
			{
				// Section loaders already throw ConfigurationErrorsException, so those errors
				// arrive here nested one level deeper.
				throw new ConfigurationErrorsException( "指標革命条件設定ファイルから条件を読み込めませんでした。", e );
			}
		}

		/// <summary>
		/// 指標革命条件情報をXML形式で保存します。
		/// <para>
		/// 保存するディレクトリが指定されている場合、
		/// <paramref name="conditionName"/> で指定された条件名を元にファイル名が決定されます。
		/// 生成されたファイルは指定されたディレクトリに保存されます。</para>
		/// 保存するディレクトリが指定されていない場合、
		/// <paramref name="conditionName"/> そのものがファイル名として扱われます。
		/// </summary>
		/// <param name="condition">保存する条件。</param>
		/// <param name="conditionName">保存する条件の名前。</param>
		/// <exception cref="ArgumentNullException"><paramref name="condition"/> または<paramref name="conditionName"/>が null です。</exception>
		/// <exception cref="ArgumentException"><paramref name="conditionName"/> は空の文字列です。</exception>
		public override void Save( IndexRevolutionCondition condition, string conditionName )
		{
			if( condition == null )
			{
				throw new ArgumentNullException( "condition" );
			}
			if( conditionName == null )
			{
				throw new ArgumentNullException( "conditionName" );
			}
			if( conditionName.Length == 0 )
			{
				throw new ArgumentException( "param is empty" );
			}


			// Declared outside the try so that finally can close the writer whether or not writing
			// completes.
			XmlTextWriter w = null;
			try
			{
				// XmlTextWriter given a file name creates the file or overwrites an existing one,
				// so saving under an existing name replaces that condition. If GetFileName throws,
				// w stays null and finally skips the Close call.
				w = new XmlTextWriter( GetFileName( conditionName ), Encoding.UTF8 );
				w.Indentation = 2;
				w.Formatting = Formatting.Indented;
				// Passing true writes standalone="yes" in the XML declaration.
				w.WriteStartDocument( true );

				const string SCHEMA_NAMESPACE = "http://www.chartvendor.example/IndexRevolution/AnalysisConditionDataSet.xsd";

				// The root element declares a default namespace. Child elements written without a
				// namespace fall into it, which is the namespace the loader's 'inv' prefix
				// matches.
				w.WriteStartElement( "AnalysisConditionDataSet", SCHEMA_NAMESPACE );
				// Stored so that LoadCondition can compare it with the requested name when the
				// file is read back.
				w.WriteAttributeString( "ConditionName", conditionName );

				// ActiveBuy1
				w.WriteStartElement( "ActiveBuy1" );
				// Attributes can only be written while the start tag is open, so the ID must come
				// before WriteCommonElement adds child elements.
				WriteConditionID( w, "activeBuy1" );
				WriteCommonElement( w, condition.ActiveBuy1 );
				// The static type of each Con property selects the overload, which sets the
				// element name (DoubleIntType, Double1Type, Double2Type or NoValueType); the
				// number passed becomes the No attribute that the loader selects on.
				WriteCondition( w, condition.ActiveBuy1.Con1, 1 );
				WriteCondition( w, condition.ActiveBuy1.Con2, 2 );
				w.WriteEndElement();

				// ActiveBuy2
				w.WriteStartElement( "ActiveBuy2" );
				WriteConditionID( w, "activeBuy2" );
				WriteCommonElement( w, condition.ActiveBuy2 );
				WriteCondition( w, condition.ActiveBuy2.Con1, 1 );
				WriteCondition( w, condition.ActiveBuy2.Con2, 2 );
				w.WriteEndElement();

				// ReverseBuy
				w.WriteStartElement( "ReverseBuy" );
				WriteConditionID( w, "reverseBuy" );
				WriteCommonElement( w, condition.ReverseBuy );
				WriteCondition( w, condition.ReverseBuy.Con1, 1 );
				WriteCondition( w, condition.ReverseBuy.Con2, 2 );
				w.WriteEndElement();

				// ReadyToGo
				w.WriteStartElement( "ReadyToGo" );
				WriteConditionID( w, "readyToGo" );
				WriteCommonElement( w, condition.ReadyToGo );
				WriteCondition( w, condition.ReadyToGo.Con1, 1 );
				WriteCondition( w, condition.ReadyToGo.Con2, 2 );
				// ReadyToGo, DefectBuy and SuddenRiseBuy each have a third part; the other
				// sections have two.
				WriteCondition( w, condition.ReadyToGo.Con3, 3 );
				w.WriteEndElement();

				// DefectBuy
				w.WriteStartElement( "DefectBuy" );
				WriteConditionID( w, "defectBuy" );
				WriteCommonElement( w, condition.DefectBuy );
				WriteCondition( w, condition.DefectBuy.Con1, 1 );
				WriteCondition( w, condition.DefectBuy.Con2, 2 );
				WriteCondition( w, condition.DefectBuy.Con3, 3 );
				w.WriteEndElement();

				// SuddenRiseBuy
				w.WriteStartElement( "SuddenRiseBuy" );
				WriteConditionID( w, "suddenRiseBuy" );
				WriteCommonElement( w, condition.SuddenRise );
				WriteCondition( w, condition.SuddenRise.Con1, 1 );
				WriteCondition( w, condition.SuddenRise.Con2, 2 );
				WriteCondition( w, condition.SuddenRise.Con3, 3 );
				w.WriteEndElement();


				// SuddenFallSel
				w.WriteStartElement( "SuddenFallSel" );
				WriteConditionID( w, "suddenFallSel" );
				WriteCommonElement( w, condition.SuddenFall );
				WriteCondition( w, condition.SuddenFall.Con1, 1 );
				WriteCondition( w, condition.SuddenFall.Con2, 2 );
				w.WriteEndElement();

				// ReverseSel
				w.WriteStartElement( "ReverseSel" );
				WriteConditionID( w, "reverseSel" );
				WriteCommonElement( w, condition.ReverseSel );
				WriteCondition( w, condition.ReverseSel.Con1, 1 );
				WriteCondition( w, condition.ReverseSel.Con2, 2 );
				w.WriteEndElement();

				// Closes any elements still open, which here is only the root.
				w.WriteEndDocument();
			}
			finally
			{
				if( w != null )
				{
					// Close flushes buffered output and releases the file; if an exception occurs
					// mid-write, the file keeps whatever was written before it.
					w.Close();
				}
			}
		}


		private void WriteUse( XmlTextWriter w, bool use )
		{
			w.WriteStartElement( "Use" );
			// bool.ToString gives 'True' or 'False'; lower-casing produces 'true' or 'false', the
			// forms XmlConvert.ToBoolean accepts on load.
			w.WriteString( use.ToString().ToLower() );
			w.WriteEndElement();
		}

		private void WriteConditionTitle( XmlTextWriter w, string title )
		{
			w.WriteStartElement( "Title" );
			w.WriteString( title );
			w.WriteEndElement();
		}

		private void WriteCommonElement( XmlTextWriter w, IndexRevolutionConditionBase con )
		{
			WriteUse( w, con.Use );
			WriteConditionTitle( w, con.Name );
		}

		private void WriteConditionID( XmlTextWriter w, string id )
		{
			// Written as an attribute on the section element that is currently open.
			w.WriteAttributeString( "ID", id );
		}

		/// <summary>
		/// Attribute order does not matter to the loader, which looks each attribute up by name.
		/// </summary>
		private void WriteCondition( XmlTextWriter w, DoubleIntCondition con, int no )
		{
			w.WriteStartElement( "DoubleIntType" );
			w.WriteAttributeString( "Use", con.Use.ToString().ToLower() );
			w.WriteAttributeString( "IntValue", con.IntValue.ToString() );
			w.WriteAttributeString( "DoubleValue", XmlConvert.ToString( con.DoubleValue ) );
			// No must match the [@No='n'] predicate that the section's loader uses for this part.
			w.WriteAttributeString( "No", no.ToString() );
			w.WriteEndElement();
		}

		private void WriteCondition( XmlTextWriter w, Double1Condition con, int no )
		{
			w.WriteStartElement( "Double1Type" );
			w.WriteAttributeString( "Use", con.Use.ToString().ToLower() );
			w.WriteAttributeString( "DoubleValue", XmlConvert.ToString( con.Value ) );
			w.WriteAttributeString( "No", no.ToString() );
			w.WriteEndElement();
		}

		private void WriteCondition( XmlTextWriter w, Double2Condition con, int no )
		{
			w.WriteStartElement( "Double2Type" );
			w.WriteAttributeString( "Use", con.Use.ToString().ToLower() );
			w.WriteAttributeString( "DoubleValue1", XmlConvert.ToString( con.Value1 ) );
			w.WriteAttributeString( "DoubleValue2", XmlConvert.ToString( con.Value2 ) );
			w.WriteAttributeString( "No", no.ToString() );
			w.WriteEndElement();
		}

		/// <summary>
		/// NoValueType carries only Use and No; ReadyToGo's third part is written with it.
		/// </summary>
		private void WriteCondition( XmlTextWriter w, NoValueCondition con, int no )
		{
			w.WriteStartElement( "NoValueType" );
			w.WriteAttributeString( "Use", con.Use.ToString().ToLower() );
			w.WriteAttributeString( "No", no.ToString() );
			w.WriteEndElement();
		}

		/// <summary>
		/// 指定した条件名のファイル名を指標革命条件ファイル用に生成します。
		/// </summary>
		/// <param name="conditionName">指標革命条件名。</param>
		/// <returns>ファイル名。</returns>
		/// <exception cref="ArgumentNullException"><paramref name="conditionName"/> がnullです。</exception>
		/// <exception cref="ArgumentException"><paramref name="conditionName"/> は空文字列です。</exception>
		public static string CreateFileName( string conditionName )
		{

			if( conditionName == null )
			{
				throw new ArgumentNullException( "conditionName" );
			}
			if( conditionName.Length == 0 )
			{
				throw new ArgumentException( "param is empty", "conditionName" );
			}
			// Apart from the appended extension, the name is used unchanged, so any path
			// characters in it become part of the path that GetFileName builds.
			return conditionName + FILE_EXTENSION;


		}
	}

}
