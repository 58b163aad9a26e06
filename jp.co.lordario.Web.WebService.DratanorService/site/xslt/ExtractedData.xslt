<?xml version="1.0" encoding="utf-8"?>
<!-- 抽出銘柄データ (DratanorExtractedDataSet.GetXml()) を HTML の表にします。行は SortKey の列の順。 -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:param name="AnalysisName" />
  <xsl:param name="SortKey" select="'MarketDate'" />
  <xsl:template match="/">
    <html>
      <head><title>抽出銘柄一覧 <xsl:value-of select="$AnalysisName" /></title></head>
      <body>
        <h1>抽出銘柄一覧 <xsl:value-of select="$AnalysisName" /></h1>
        <table border="1">
          <tr><xsl:for-each select="/*/*[1]/*"><th><xsl:value-of select="local-name()" /></th></xsl:for-each></tr>
          <xsl:for-each select="/*/*">
            <xsl:sort select="*[local-name() = $SortKey]" />
            <tr><xsl:for-each select="*"><td><xsl:value-of select="." /></td></xsl:for-each></tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
