<?xml version="1.0" encoding="utf-8"?>
<!-- TNT NL consignment EDI (.cci): one line a record, fields separated by "|".
     HDR header, CON consignment, RCV receiver, INS instructions, PCE package, ART article, TRL trailer. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8" />
  <xsl:param name="carrier" />
  <xsl:variable name="nl" select="'&#10;'" />

  <xsl:template match="/WLEdiDataSegments">
    <xsl:variable name="admin" select="Admin" />
    <xsl:value-of select="concat('HDR|', $carrier, '|', $admin/EngineParams/EngineParam[Key='TradePartnerId']/KeyValue, '|',
      $admin/EngineParams/EngineParam[Key='OriginatedData']/KeyValue, '|', $admin/CarrierAccounts/CarrierAccount/AccountNumber, '|',
      $admin/CarrierAccounts/CarrierAccount/Name, $nl)" />
    <xsl:apply-templates select="Shipments/Shipment" />
    <xsl:value-of select="concat('TRL|', count(Shipments/Shipment), '|', count(Shipments/Shipment/Package), $nl)" />
  </xsl:template>

  <xsl:template match="Shipment">
    <xsl:variable name="s" select="ShipmentDetail" />
    <xsl:value-of select="concat('CON|', $s/TrackingNumber, '|', $s/ShipDate, '|', $s/DivisionCode, '|', $s/ServiceCode, '|',
      normalize-space($s/SpecialServiceCodes), '|', $s/Packagecount, '|', format-number($s/ShipmentWeight, '0.000'), '|',
      format-number($s/ShipmentVolume, '0.000'), '|', format-number($s/DeclaredValue, '0.00'), '|', $s/OriginInEU, '|',
      $s/ContainsHazardGoods, $nl)" />
    <xsl:value-of select="concat('RCV|', $s/ReceiverName, '|', $s/ReceiverAddress1, '|', $s/ReceiverZip, '|', $s/ReceiverCity, '|', $s/ReceiverCountry, $nl)" />
    <xsl:if test="string($s/Instructions)">
      <xsl:value-of select="concat('INS|', $s/Instructions, $nl)" />
    </xsl:if>
    <xsl:for-each select="Package">
      <xsl:variable name="p" select="PackageDetail" />
      <xsl:value-of select="concat('PCE|', $p/PackageOrder, '|', $p/PackageType, '|', $p/Description, '|', $p/Quantity, '|',
        format-number($p/Weight, '0.000'), '|', $p/UOM, '|', $p/Length, 'x', $p/Width, 'x', $p/Height, '|', $p/DImUnits, $nl)" />
      <xsl:for-each select="Article/ArticleDetail">
        <xsl:value-of select="concat('ART|', Description, '|', CommodityCode, '|', CountryOfOrigin, '|', Quantity, '|',
          format-number(UnitPrice, '0.00'), '|', format-number(DeclaredValue, '0.00'), '|', format-number(TotalWeight, '0.000'), '|', Weight_UOM, $nl)" />
      </xsl:for-each>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
