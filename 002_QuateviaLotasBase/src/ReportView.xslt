<?xml version="1.0" encoding="utf-8"?>
<!-- Vue du rapport : une table HTML des lignes de la première table du DataSet, chaque valeur sous sa colonne -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="no" />
  <xsl:key name="colonne" match="/*/*/*" use="concat(local-name(..), ' ', local-name())" />
  <xsl:template match="/*">
    <xsl:variable name="table" select="local-name(*[1])" />
    <xsl:variable name="lignes" select="*[local-name() = $table]" />
    <xsl:variable name="colonnes" select="$lignes/*[generate-id() = generate-id(key('colonne', concat($table, ' ', local-name()))[1])]" />
    <html>
      <head><title>Rapport</title></head>
      <body>
        <table border="1">
          <tr><xsl:for-each select="$colonnes"><th><xsl:value-of select="local-name()" /></th></xsl:for-each></tr>
          <xsl:for-each select="$lignes">
            <xsl:variable name="ligne" select="." />
            <tr><xsl:for-each select="$colonnes"><td><xsl:value-of select="$ligne/*[local-name() = local-name(current())]" /></td></xsl:for-each></tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
