<%@ Page Language="C#" Inherits="ECR_PosNoSetup" %>
<html><head><title>收銀機設定</title></head><body><form id="form1" runat="server">
<dx:ASPxPanel ID="ASPxPanel1" runat="server"><dx:ASPxHyperLink ID="ASPxHyperLink1" runat="server" Text="回主畫面" NavigateUrl="MainPage.aspx" /></dx:ASPxPanel>
<dx:ASPxPageControl ID="ASPxPageControl1" runat="server">
<dx:ASPxGridView ID="ASPxGridView1" runat="server" DataSourceID="edsPOS_ecrdat" KeyFieldName="MsgId"
 OnCellEditorInitialize="ASPxGridView1_CellEditorInitialize" OnRowValidating="ASPxGridView1_RowValidating"
 OnInitNewRow="ASPxGridView1_InitNewRow" OnRowInserting="ASPxGridView1_RowInserting" OnRowInserted="ASPxGridView1_RowInserted"
 OnRowUpdating="ASPxGridView1_RowUpdating" OnRowDeleted="ASPxGridView1_RowDeleted" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated"
 OnHtmlDataCellPrepared="ASPxGridView1_HtmlDataCellPrepared" OnHeaderFilterFillItems="ASPxGridView1_HeaderFilterFillItems"
 OnDetailRowGetButtonVisibility="ASPxGridView1_DetailRowGetButtonVisibility" OnDetailRowExpandedChanged="ASPxGridView1_DetailRowExpandedChanged">
<Columns>
<dx:GridViewCommandColumn ShowNewButton="true" ShowEditButton="true" ShowDeleteButton="true" />
<dx:GridViewDataColumn FieldName="ECR_NO" Caption="機號" />
<dx:GridViewDataColumn FieldName="ECR_FLOOR" Caption="店別">
<DataItemTemplate><dx:ASPxLabel ID="labNO_STORE" runat="server" /></DataItemTemplate>
<EditItemTemplate><dx:ASPxComboBox ID="cbNO_STORE" runat="server" DataSourceID="edsPOS_storedat" DataTextField="NM_STORE" DataValueField="NO_STORE" Value='<%# Bind("ECR_FLOOR") %>' /></EditItemTemplate>
</dx:GridViewDataColumn>
<dx:GridViewDataColumn FieldName="ECR_OPER" Caption="收銀機類別">
<EditItemTemplate><dx:ASPxComboBox ID="cbECR_OPER" runat="server" Value='<%# Bind("ECR_OPER") %>'><asp:ListItem>公共台</asp:ListItem><asp:ListItem>專櫃自收銀</asp:ListItem><asp:ListItem>美食餐廳</asp:ListItem></dx:ASPxComboBox></EditItemTemplate>
</dx:GridViewDataColumn>
<dx:GridViewDataColumn FieldName="VNDRNO" Caption="廠商編號">
<EditItemTemplate><dx:ASPxComboBox ID="cbVNDRNO" runat="server" DataSourceID="edsSYS_vndrdat" DataTextField="VNDRNAME" DataValueField="VNDRNO" AppendDataBoundItems="true" Value='<%# Bind("VNDRNO") %>'><asp:ListItem /></dx:ASPxComboBox></EditItemTemplate>
</dx:GridViewDataColumn>
<dx:GridViewDataColumn FieldName="ECR_PW" Caption="密碼模式">
<DataItemTemplate><dx:ASPxLabel ID="labECR_PW" runat="server" /></DataItemTemplate>
<EditItemTemplate><dx:ASPxComboBox ID="cbECR_PW" runat="server" DataSourceID="edsSYS_passwdoper" DataTextField="NAME" DataValueField="ID" Value='<%# Bind("ECR_PW") %>' /></EditItemTemplate>
</dx:GridViewDataColumn>
<dx:GridViewDataColumn FieldName="ECR_MEMO" Caption="備註" />
</Columns>
<Templates><DetailRow>
<dx:ASPxGridView ID="ASPxGridView2" runat="server" DataSourceID="edsPOS_foodfoundation" KeyFieldName="MsgId"
 OnHtmlDataCellPrepared="ASPxGridView2_HtmlDataCellPrepared" OnRowValidating="ASPxGridView2_RowValidating">
<Columns>
<dx:GridViewCommandColumn ShowEditButton="true" />
<dx:GridViewDataColumn FieldName="YN_TABLENUM" Caption="桌號">
<DataItemTemplate><dx:ASPxLabel ID="labYN_TABLENUM" runat="server" /></DataItemTemplate>
</dx:GridViewDataColumn>
<dx:GridViewDataColumn FieldName="YN_BUYTYPE" Caption="內用外帶">
<DataItemTemplate><dx:ASPxLabel ID="labYN_BUYTYPE" runat="server" /></DataItemTemplate>
</dx:GridViewDataColumn>
<dx:GridViewDataColumn FieldName="YN_PRN" Caption="列印">
<DataItemTemplate><dx:ASPxLabel ID="labYN_PRN" runat="server" /></DataItemTemplate>
</dx:GridViewDataColumn>
<dx:GridViewDataColumn FieldName="PRNPAGES" Caption="列印份數" />
</Columns>
</dx:ASPxGridView>
</DetailRow></Templates>
</dx:ASPxGridView>
</dx:ASPxPageControl>
<asp:EntityDataSource ID="edsPOS_ecrdat" runat="server" EntitySetName="POS_ecrdat" />
<asp:EntityDataSource ID="edsSYS_passwdoper" runat="server" EntitySetName="SYS_passwdoper" />
<asp:EntityDataSource ID="edsSYS_vndrdat" runat="server" EntitySetName="SYS_vndrdat" />
<asp:EntityDataSource ID="edsPOS_foodfoundation" runat="server" EntitySetName="POS_foodfoundation" Where="it.ECR_NO = @ECR_NO">
<WhereParameters><asp:Parameter Name="ECR_NO" Type="String" /></WhereParameters>
</asp:EntityDataSource>
<asp:EntityDataSource ID="edsSYS_YNflag" runat="server" EntitySetName="SYS_YNflag" />
<asp:EntityDataSource ID="edsPOS_storedat" runat="server" EntitySetName="POS_storedat" />
<asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:dbo %>" ProviderName="<%$ ConnectionStrings:dbo.ProviderName %>" />
</form></body></html>
