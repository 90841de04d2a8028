-- Test data: two shops with counts, a deleted shop, and a shop with 51 days for paging.
DELETE FROM productlevel;
DELETE FROM historyofcreateejournal;
DELETE FROM ordertransaction;
DELETE FROM eprintreceipttransactiondetail;
DELETE FROM ordertransactionfulltaxinvoice;
DELETE FROM eprintfulltaxinvoicedetail;

INSERT INTO productlevel VALUES (1, 'S01', 'Shop One', 0), (2, 'S02', 'Shop Two', 0), (3, 'S03', 'Closed Shop', 1), (4, 'S04', 'Big Shop', 0);

INSERT INTO historyofcreateejournal VALUES
  (1, '2026-01-01', 1, 'Create complete'), (1, '2026-01-02', 99, 'Create failed'), (2, '2026-01-01', 1, 'Create complete'), (3, '2026-01-01', 1, 'Create complete');
INSERT INTO historyofcreateejournal SELECT 4, '2027-01-01' + INTERVAL seq DAY, 1, 'Create complete' FROM seq_0_to_50;

INSERT INTO ordertransaction VALUES
  (1, 1, 1, '2026-01-01', 2, 101), (2, 1, 1, '2026-01-01', 5, 102), (3, 1, 1, '2026-01-01', 9, 103), (4, 1, 1, '2026-01-01', 2, 0),
  (5, 2, 2, '2026-01-01', 8, 201);
-- E-Journal entries of no counted receipt: transaction 5 on computer 1, and one on a day without receipts.
INSERT INTO eprintreceipttransactiondetail VALUES (1, 1, 1, '2026-01-01'), (5, 2, 2, '2026-01-01'), (5, 1, 1, '2026-01-01'), (6, 1, 1, '2026-01-02');
INSERT INTO ordertransactionfulltaxinvoice VALUES (1, 1, 1, '2026-01-01'), (2, 1, 1, '2026-01-01');
INSERT INTO eprintfulltaxinvoicedetail VALUES (1, 1, 1, '2026-01-01');
