-- Test schema of the MariaDB test database (loaded by .ci/run).
DROP VIEW IF EXISTS customer_orders;
DROP TABLE IF EXISTS orders;
DROP TABLE IF EXISTS customers;
DROP PROCEDURE IF EXISTS order_total;
CREATE TABLE customers (
  customer_id int PRIMARY KEY,
  name varchar(50) NOT NULL,
  email varchar(100),
  created date
) ENGINE=InnoDB;
CREATE TABLE orders (
  order_id int PRIMARY KEY,
  customer_id int NOT NULL,
  amount decimal(10,2),
  note text,
  FOREIGN KEY (customer_id) REFERENCES customers (customer_id)
) ENGINE=InnoDB;
CREATE VIEW customer_orders AS
  SELECT c.name, o.order_id, o.amount FROM customers c JOIN orders o ON o.customer_id = c.customer_id;
CREATE PROCEDURE order_total(IN p_customer_id int, OUT p_total decimal(10,2))
  SELECT coalesce(sum(amount), 0) INTO p_total FROM orders WHERE customer_id = p_customer_id;
INSERT INTO customers VALUES (1, 'Alice', 'alice@example.org', '2020-01-02'), (2, 'Bob', 'bob@example.org', '2021-03-04'), (3, 'Carol', NULL, NULL);
INSERT INTO orders VALUES (10, 1, 25.50, 'first'), (11, 1, 4.50, NULL), (12, 2, 100.00, 'big');
