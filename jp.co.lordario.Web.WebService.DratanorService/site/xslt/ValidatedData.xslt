<?xml version="1.0" encoding="utf-8"?>
<!-- 検証結果データ (DataSet の XML) を HTML の表にします。 -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:template match="/">
    <html>
      <head><title>検証結果</title></head>
      <body>
        <h1>検証結果</h1>
        <table border="1">
          <tr><xsl:for-each select="/*/*[1]/*"><th><xsl:value-of select="local-name()" /></th></xsl:for-each></tr>
          <xsl:for-each select="/*/*">
            <tr><xsl:for-each select="*"><td><xsl:value-of select="." /></td></xsl:for-each></tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
