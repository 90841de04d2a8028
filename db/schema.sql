-- Tables that the History of Create E-Journal report reads.
CREATE TABLE IF NOT EXISTS productlevel (
  ProductLevelID INT NOT NULL PRIMARY KEY,
  ProductLevelCode VARCHAR(50) NOT NULL,
  ProductLevelName VARCHAR(255) NOT NULL,
  Deleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS historyofcreateejournal (
  ShopID INT NOT NULL,
  SaleDate DATE NOT NULL,
  GenStatus INT NOT NULL DEFAULT 0,
  Description VARCHAR(255),
  PRIMARY KEY (ShopID, SaleDate)
);

CREATE TABLE IF NOT EXISTS ordertransaction (
  TransactionID INT NOT NULL,
  ComputerID INT NOT NULL,
  ShopID INT NOT NULL,
  SaleDate DATE NOT NULL,
  TransactionStatusID INT NOT NULL,
  ReceiptID INT NOT NULL DEFAULT 0,
  PRIMARY KEY (TransactionID, ComputerID)
);

CREATE TABLE IF NOT EXISTS eprintreceipttransactiondetail (
  TransactionID INT NOT NULL,
  ComputerID INT NOT NULL,
  ShopID INT NOT NULL,
  SaleDate DATE NOT NULL
);

CREATE TABLE IF NOT EXISTS ordertransactionfulltaxinvoice (
  FullTaxInvoiceID INT NOT NULL,
  FullTaxInvoiceComputerID INT NOT NULL,
  ShopID INT NOT NULL,
  InvoiceDate DATE NOT NULL,
  PRIMARY KEY (FullTaxInvoiceID, FullTaxInvoiceComputerID)
);

CREATE TABLE IF NOT EXISTS eprintfulltaxinvoicedetail (
  FullTaxInvoiceID INT NOT NULL,
  FullTaxInvoiceComputerID INT NOT NULL,
  ShopID INT NOT NULL,
  InvoiceDate DATE NOT NULL
);
