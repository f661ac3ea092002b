-- The tables and columns that the scripts' SQL uses.
DROP TABLE IF EXISTS customer_step, customer, news, groupmatch, `match`, `group`, map_points, map;

CREATE TABLE customer (
  id INT PRIMARY KEY,
  name VARCHAR(50),
  height VARCHAR(20),
  weight VARCHAR(20),
  age INT,
  short_desc VARCHAR(200),
  group_id INT,
  photo VARCHAR(100)
);

CREATE TABLE customer_step (
  id INT PRIMARY KEY,
  customer_id INT,
  daily_step_count INT,
  daily_step_distance INT,
  daily_energy INT,
  daily_step_time INT,
  created_date DATE
);

CREATE TABLE news (
  id INT PRIMARY KEY,
  category INT,
  title VARCHAR(100),
  author VARCHAR(50),
  created_at DATETIME,
  description TEXT
);

CREATE TABLE `group` (
  id INT PRIMARY KEY,
  name VARCHAR(50),
  person_count INT
);

CREATE TABLE `match` (
  id INT PRIMARY KEY,
  name VARCHAR(50),
  map_id INT,
  match_status INT,
  start_date DATE,
  end_date DATE
);

CREATE TABLE groupmatch (
  match_id INT,
  group_id INT,
  ranking INT,
  group_step_distance INT
);

CREATE TABLE map (
  id INT PRIMARY KEY
);

CREATE TABLE map_points (
  map_id INT,
  point_name VARCHAR(50),
  distance INT
);
