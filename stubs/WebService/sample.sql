-- Sample data for the start: members in teams, a week of steps for member 1, a current match with
-- map points, a finished one with a ranking and one without, news in two categories.
INSERT INTO `group` (id, name, person_count) VALUES
  (1, '晨跑队', 3), (2, '快走队', 2), (3, '夜跑队', 1), (4, '新队', 1);

INSERT INTO customer (id, name, height, weight, age, short_desc, group_id, photo) VALUES
  (1, '张三', '175', '70', 30, '每天一万步', 1, NULL),
  (2, '李四', '168', '60', 28, '周末爬山', 1, NULL),
  (3, '王五', '180', '80', 35, '', 1, NULL),
  (4, '赵六', '160', '50', 26, '', 2, NULL),
  (5, '孙七', '170', '65', 40, '', 2, NULL),
  (6, '周八', '172', '68', 33, '', 3, NULL),
  (7, '吴九', '165', '55', 25, '', 4, NULL);

INSERT INTO customer_step (id, customer_id, daily_step_count, daily_step_distance, daily_energy, daily_step_time, created_date) VALUES
  (1, 1, 8000, 5600, 300, 80, CURDATE() - INTERVAL 6 DAY),
  (2, 1, 10000, 7000, 380, 95, CURDATE() - INTERVAL 5 DAY),
  (3, 1, 6000, 4200, 230, 60, CURDATE() - INTERVAL 4 DAY),
  (4, 1, 12000, 8400, 450, 110, CURDATE() - INTERVAL 3 DAY),
  (5, 1, 9000, 6300, 340, 85, CURDATE() - INTERVAL 2 DAY),
  (6, 1, 7000, 4900, 260, 70, CURDATE() - INTERVAL 1 DAY),
  (7, 1, 3000, 2100, 110, 30, CURDATE());

INSERT INTO map (id) VALUES (1), (2);

INSERT INTO map_points (map_id, point_name, distance) VALUES
  (1, 'QiDian', 0), (1, 'LanZhou', 1000), (1, 'YinChuan', 2000), (1, 'ZhongDian', 3000),
  (2, 'WuHan', 0), (2, 'NanJing', 5000);

INSERT INTO `match` (id, name, map_id, match_status, start_date, end_date) VALUES
  (1, '黄河之路', 1, 1, CURDATE() - INTERVAL 10 DAY, CURDATE() + INTERVAL 20 DAY),
  (2, '长江之旅', 2, 2, CURDATE() - INTERVAL 60 DAY, CURDATE() - INTERVAL 30 DAY),
  (3, '西湖环线', 2, 2, CURDATE() - INTERVAL 90 DAY, CURDATE() - INTERVAL 70 DAY);

INSERT INTO groupmatch (match_id, group_id, ranking, group_step_distance) VALUES
  (1, 1, 0, 1800), (1, 2, 0, 900), (1, 3, 0, 300),
  (2, 1, 1, 5000), (2, 2, 2, 4000);

INSERT INTO news (id, category, title, author, created_at, description) VALUES
  (1, 1, '走路的好处', '健康编辑', NOW() - INTERVAL 1 DAY, '<p>每天走一万步，心情好。</p><p><img src="http://127.0.0.1:8090/images/news1.png"/></p>'),
  (2, 1, '跑步前热身', '健康编辑', NOW() - INTERVAL 2 DAY, '<p>跑步前热身十分钟。</p>'),
  (3, 2, '饮食均衡', '营养师', NOW() - INTERVAL 3 DAY, '<p>多吃蔬菜水果。</p><p><img src="http://127.0.0.1:8090/images/news2.png"/></p>');
