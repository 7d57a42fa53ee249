-- Test schema of the PostgreSQL test database (loaded by .ci/run).
DROP VIEW IF EXISTS customer_orders;
DROP TABLE IF EXISTS orders;
DROP TABLE IF EXISTS customers;
DROP FUNCTION IF EXISTS order_total(integer);
CREATE TABLE customers (
  customer_id integer PRIMARY KEY,
  name varchar(50) NOT NULL,
  email varchar(100),
  created date
);
CREATE TABLE orders (
  order_id integer PRIMARY KEY,
  customer_id integer NOT NULL REFERENCES customers (customer_id),
  amount numeric(10,2),
  note text
);
CREATE VIEW customer_orders AS
  SELECT c.name, o.order_id, o.amount FROM customers c JOIN orders o ON o.customer_id = c.customer_id;
CREATE FUNCTION order_total(p_customer_id integer) RETURNS numeric AS
  'SELECT coalesce(sum(amount), 0) FROM orders WHERE customer_id = p_customer_id' LANGUAGE sql;
INSERT INTO customers VALUES (1, 'Alice', 'alice@example.org', '2020-01-02'), (2, 'Bob', 'bob@example.org', '2021-03-04'), (3, 'Carol', NULL, NULL);
INSERT INTO orders VALUES (10, 1, 25.50, 'first'), (11, 1, 4.50, NULL), (12, 2, 100.00, 'big');
