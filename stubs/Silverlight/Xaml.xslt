<?xml version="1.0"?>
<!-- Stand-in for the Silverlight SDK's XAML code generator: the partial class of a XAML file's
     x:Class, with one internal field per x:Name and InitializeComponent, which loads the XAML
     and then sets each field from FindName. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
                xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
  <xsl:output method="text"/>
  <xsl:param name="uri"/>

  <xsl:template match="/*">
    <xsl:variable name="class">
      <xsl:call-template name="last-part">
        <xsl:with-param name="text" select="@x:Class"/>
      </xsl:call-template>
    </xsl:variable>
namespace <xsl:value-of select="substring(@x:Class, 1, string-length(@x:Class) - string-length($class) - 1)"/>
{
    partial class <xsl:value-of select="$class"/>
    {<xsl:for-each select="//*[@x:Name]">
        internal <xsl:apply-templates select="." mode="type"/><xsl:value-of select="concat(' ', @x:Name)"/>;</xsl:for-each>

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("<xsl:value-of select="$uri"/>", System.UriKind.Relative));<xsl:for-each select="//*[@x:Name]">
            this.<xsl:value-of select="@x:Name"/> = (<xsl:apply-templates select="." mode="type"/>)this.FindName("<xsl:value-of select="@x:Name"/>");</xsl:for-each>
        }
    }
}
</xsl:template>

  <!-- The C# type of an element: clr-namespace: prefixes name their namespace; the presentation
       namespace's types stand in the stand-in's namespaces. -->
  <xsl:template match="*" mode="type">
    <xsl:variable name="name" select="local-name()"/>
    <xsl:choose>
      <xsl:when test="starts-with(namespace-uri(), 'clr-namespace:')">
        <xsl:value-of select="substring-before(concat(substring-after(namespace-uri(), 'clr-namespace:'), ';'), ';')"/>
      </xsl:when>
      <xsl:when test="$name = 'Rectangle'">System.Windows.Shapes</xsl:when>
      <xsl:when test="$name = 'Storyboard' or $name = 'ColorAnimation'">System.Windows.Media.Animation</xsl:when>
      <xsl:when test="$name = 'SolidColorBrush'">System.Windows.Media</xsl:when>
      <xsl:otherwise>System.Windows.Controls</xsl:otherwise>
    </xsl:choose>.<xsl:value-of select="$name"/>
  </xsl:template>

  <xsl:template name="last-part">
    <xsl:param name="text"/>
    <xsl:choose>
      <xsl:when test="contains($text, '.')">
        <xsl:call-template name="last-part">
          <xsl:with-param name="text" select="substring-after($text, '.')"/>
        </xsl:call-template>
      </xsl:when>
      <xsl:otherwise><xsl:value-of select="$text"/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
