<?xml version="1.0" encoding="utf-8"?>
<!-- TNT NL NFF EDI: one line a record, fields separated by ";", weights in kilograms and volumes in
     cubic metres. H header, C consignment, R receiver, I instruction, P package, A article, T trailer. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8" />
  <xsl:param name="carrier" />
  <xsl:variable name="nl" select="'&#13;&#10;'" />

  <xsl:template match="/WLEdiDataSegments">
    <xsl:variable name="admin" select="Admin" />
    <xsl:value-of select="concat('H;', $admin/EngineParams/EngineParam[Key='TradePartnerId']/KeyValue, ';',
      $admin/EngineParams/EngineParam[Key='OriginatedData']/KeyValue, ';', $carrier, ';', $admin/CarrierAccounts/CarrierAccount/AccountNumber, $nl)" />
    <xsl:apply-templates select="Shipments/Shipment" />
    <xsl:value-of select="concat('T;', count(Shipments/Shipment), $nl)" />
  </xsl:template>

  <xsl:template match="Shipment">
    <xsl:variable name="s" select="ShipmentDetail" />
    <xsl:value-of select="concat('C;', $s/TrackingNumber, ';', $s/ShipDate, ';', $s/DivisionCode, $s/ServiceCode, ';',
      normalize-space($s/SpecialServiceCodes), ';', $s/Packagecount, ';', format-number($s/ShipmentWeight, '0.00'), 'KG;',
      format-number($s/ShipmentVolume, '0.000'), 'M3;', format-number($s/DeclaredValue, '0.00'), ';',
      substring('NY', $s/OriginInEU + 1, 1), ';', substring('NY', $s/ContainsHazardGoods + 1, 1), $nl)" />
    <xsl:value-of select="concat('R;', $s/ReceiverName, ';', $s/ReceiverAddress1, ';', $s/ReceiverZip, ';', $s/ReceiverCity, ';', $s/ReceiverCountry, $nl)" />
    <xsl:value-of select="concat('I;', $s/Instructions, $nl)" />
    <xsl:for-each select="Package">
      <xsl:variable name="p" select="PackageDetail" />
      <xsl:value-of select="concat('P;', $p/PackageOrder, ';', $p/PackageType, ';', $p/Description, ';', $p/Quantity, ';',
        $p/Length, ';', $p/Width, ';', $p/Height, ';', $p/DImUnits, $nl)" />
      <xsl:for-each select="Article/ArticleDetail">
        <xsl:value-of select="concat('A;', CommodityCode, ';', Description, ';', CountryOfOrigin, ';', Quantity, ';',
          format-number(DeclaredValue, '0.00'), ';', format-number(TotalWeight, '0.000'), ';', Weight_UOM, $nl)" />
      </xsl:for-each>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
